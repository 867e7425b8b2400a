// Stand-in for DOTween (DG.Tweening): the scripts import it and use nothing of it.
namespace DG.Tweening
{
    public static class DOTween { }
}
