/*
 * Spawns physics pieces at this position and pushes each one off at a random angle to either side
 * of the object's local up direction, with a random force.
 */
using UnityEngine;

public class BreakapartEffect : MonoBehaviour
{
	public Sprite[] pieceSprites;

	public void apply(int pieces, float minAngle, float maxAngle, float minForce, float maxForce)
	{
		for (int i = 0; i < pieces; i++)
		{
			GameObject piece = new GameObject("piece-" + i);
			piece.transform.position = transform.position;
			// Sprites repeat in order when there are more pieces than sprites.
			piece.AddComponent<SpriteRenderer>().sprite = pieceSprites[i % pieceSprites.Length];
			float side = Random.value < 0.5f ? -1f : 1f;
			// Example: with rotation 0 and a range of 10 to 30, the angle is 90 plus or minus 10
			// to 30 degrees, such as 110 or 70.
			float angle = transform.eulerAngles.z + 90f + side * Random.Range(minAngle, maxAngle);
			MathUtils.addForceWithAngle(piece.AddComponent<Rigidbody2D>(), angle, Random.Range(minForce, maxForce));
		}
	}
}
