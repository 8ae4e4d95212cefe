/*
 * Drives a full-screen fade on an Image. The image starts black and fades out as soon as the scene
 * loads, and it fades back in on request so callers can poll IsFaded before moving on.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour {

	private Image image;
	private Text loadText;
    private bool fadingIn;
    private bool faded;
    private bool fadingOut = true;


    private void Awake()
	{
		image = GetComponent<Image>();
		image.color = Color.black;
		loadText = GetComponentInChildren<Text>();
	}

	public void setLoadText(string text){
		if (loadText) {
            loadText.text = text;
		}
	}

	void Update(){
		if (fadingOut) {
			// Alpha moves by 5 per second: at 60 frames a second that is about 0.083 a frame, so a
			// fade from 1 down to 0.05 takes roughly twelve frames.
			image.color -= new Color (0, 0, 0, Time.deltaTime*5);
			if (image.color.a <= 0.05f) {
				fadingOut = false;
				image.gameObject.SetActive(false);
			}
		}
        if (fadingIn)
        {
            image.color += new Color(0, 0, 0, Time.deltaTime * 5);
            if (image.color.a >= 0.95f)
            {
                fadingIn = false;
                faded = true;
            }
        }
	}

	public void StarFadingIn(){
		image.gameObject.SetActive (true);
		fadingIn = true;
	}

	public void StarFadingOut(){
		image.gameObject.SetActive (true);
		fadingOut = true;
	}

	public bool IsFaded(){
		return faded;
	}

	public void fade(){
		faded = true;
	}
}
