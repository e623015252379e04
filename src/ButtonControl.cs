/*
 * Holds button hover, press and long-press tuning. Start overwrites the first three with fixed
 * values (1, 1.2 and 0.1), so only button_LongPress_time keeps its inspector value.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {
    public Vector3 button_hover_scale;
    public Vector3 button_pressed_scale;
    public float button_duration_time;
    public float button_LongPress_time = 0.5f;
	// Use this for initialization
	void Start () {
        this.button_hover_scale = new Vector3(1.0f, 1.0f, 1.0f);
        this.button_pressed_scale = new Vector3(1.2f, 1.2f, 1.2f);
        this.button_duration_time = 0.1f;
	}
}
