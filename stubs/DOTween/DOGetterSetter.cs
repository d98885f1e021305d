// Stand-in for DOTween's (Demigiant) DOGetter/DOSetter; DOTween is not served by any registry here.
namespace DG.Tweening.Core {
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}
