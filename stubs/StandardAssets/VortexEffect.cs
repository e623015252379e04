// Stand-in for Unity's Standard Assets image effect VortexEffect (headless): no frame is rendered,
// so the effect only keeps its settings.
using UnityEngine;

public class VortexEffect : MonoBehaviour
{
	public Shader shader;
	public Vector2 radius = new Vector2( 0.4f, 0.4f );
	public float angle = 50f;
}
