// Stand-in for DOTween's (Demigiant) LoopType; DOTween is not served by any registry here.
namespace DG.Tweening {
	public enum LoopType { Restart, Yoyo }
}
