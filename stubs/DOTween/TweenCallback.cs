// Stand-in for DOTween's (Demigiant) TweenCallback; DOTween is not served by any registry here.
namespace DG.Tweening {
	public delegate void TweenCallback();
}
