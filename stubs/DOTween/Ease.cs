// Stand-in for DOTween's (Demigiant) Ease (the values the game uses); DOTween is not served by any registry here.
namespace DG.Tweening {
	public enum Ease { Linear, InQuad, OutQuad, InOutSine, OutQuart, OutQuint, OutBack, OutElastic }
}
