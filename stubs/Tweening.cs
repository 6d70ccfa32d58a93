// Stand-in for the DOTween package: src/ only names its namespace, and calls nothing in it.
namespace DG.Tweening { }
