/*
 * Scene singleton that spawns floating text. The text rises half a unit over stayTime, then
 * shrinks to zero over 0.3 s and is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class TextEffect : MonoBehaviour
{
	public static TextEffect script;

	public string[] sentencesDeath = { "ouch!", "argh!", "not again!", "splat!" };

	public float stayTime = 1f;

	public void Awake()
	{
		script = this;
	}

	public TextMesh write(string text, Transform parent)
	{
		TextMesh mesh = new GameObject("text-effect").AddComponent<TextMesh>();
		mesh.text = text;
		mesh.transform.parent = parent;
		mesh.transform.DOBlendableMoveBy(new Vector3(0f, 0.5f), stayTime).SetEase(Ease.OutQuad);
		mesh.transform.DOScale(0f, 0.3f).SetDelay(stayTime).OnComplete(() => Destroy(mesh.gameObject));
		return mesh;
	}

	public string getRndSentenceDeath()
	{
		// Random.Range with ints excludes the upper bound, so every sentence can be picked and the
		// index never runs past the array.
		return sentencesDeath[Random.Range(0, sentencesDeath.Length)];
	}
}
