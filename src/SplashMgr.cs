/*
 * Plays a splash image sequence chosen by screen aspect, swapping the sprite every 0.4 seconds and
 * then loading the "main2" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashMgr : MonoBehaviour {
	public Sprite[] splashes43;
	public Sprite[] splashes169;
	public Image splash;
	int count = 0;
	// Use this for initialization
	void Start () {
		if(Is43Screen())
		{
			splash.sprite = splashes43 [0];
		}
		else
		{
			splash.sprite = splashes169 [0];
		}
		InvokeRepeating ("Show", 0.4f, 0.4f);
	}

    void Show() {
        if (Is43Screen())
        {
            Debug.Log("it's a 4:3 screen, use 4:3 splashes");
            if (count < splashes43.Length)
            {
                // Start already shows index 0, so the first Show displays it again before the
                // index advances.
                splash.sprite = splashes43[count++];
            }
            else
            {
                Application.LoadLevel("main2");
            }
        }
        else
        {
            Debug.Log("it's a 16:9 screen, use 16:9 splashes");
            if (count < splashes169.Length)
            {
                splash.sprite = splashes169[count++];
            }
            else
            {
                Application.LoadLevel("main2");
            }
        }
	}

	bool Is43Screen(){
		Resolution r = Screen.currentResolution;

		// Only ratios near 4:3 pass: 1024x768 gives 1.333, difference 0; 1280x720 gives 1.778,
		// difference 0.44, so the 16:9 set is used.
		return Mathf.Abs ((float)r.width / r.height - 1.33333f) < 0.1f;
	}
}
