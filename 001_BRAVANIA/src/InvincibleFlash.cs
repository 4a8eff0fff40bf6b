/*
 * Pulses a yellow rim colour on the first material while its name contains "Invincible", stepping
 * at most once per frame after 0.01 s has passed.
 */
using UnityEngine;

public class InvincibleFlash : MonoBehaviour
{
	float FlashTime = 0.01f;

	float i = 0;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		FlashTime -= Time.deltaTime;
		FlashTime = Mathf.Max(0, FlashTime);

		if (FlashTime == 0)
		{
			if (gameObject.renderer.materials[0].name.Contains("Invincible"))
			{
				Vector4 RimColor = new Vector4(1, 1, 0, 1);
				// The factor runs from 1 down to 0 and back over 50 steps: i = 0 gives 1, i = 25
				// gives 0, and i = 49 gives 0.96.
				RimColor = RimColor * Mathf.Abs(i / 50 - Mathf.Floor(i / 50) - 0.5f) * 2;
				gameObject.renderer.materials[0].SetVector("_RimColor", RimColor);
				i ++;
			}

			FlashTime = 0.01f;
		}
	}
}
