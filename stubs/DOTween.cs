// Stand-in for DOTween (not served here): nothing in src/ tweens, it only initialises the library.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static void Init() { }
    }
}
