// Stand-in for DOTween's (Demigiant) RotateMode; DOTween is not served by any registry here.
namespace DG.Tweening {
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
}
