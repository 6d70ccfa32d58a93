/// <summary>
/// Takes a progress value, as a ProgressEvent carries it.
/// </summary>
public interface IProgress
{
    void OnProgress(float p);
}
