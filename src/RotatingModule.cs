/*
 * The ability applies while R is held; its fixed update does nothing.
 */
using UnityEngine;

public class RotatingModule :GroundedControllerAbilityModule
{
    public override bool IsApplicable()
    {
        if(Input.GetKey(KeyCode.R))
        {

            return true;
        }
        return false;
    }

    public override void FixedUpdateModule()
    {

    }
}
