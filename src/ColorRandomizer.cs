/*
 * Flashes the background sprite through random colors for a set time, leaving it on the last color
 * picked.
 */
using UnityEngine;

public class ColorRandomizer : MonoBehaviour
{
    [SerializeField] private SpriteRenderer bgImage;
    public float colortimer;

    void Update()
    {
        if (colortimer >= 0)
        {
            // Integer Random.Range excludes 8, so values 1 to 7 each hit one case and a new color
            // is chosen every frame.
            int randomColor = Random.Range(1, 8);

            switch (randomColor)
            {
                case 1:
                    bgImage.color = Color.blue;
                    break;
                case 2:
                    bgImage.color = Color.cyan;
                    break;
                case 3:
                    bgImage.color = Color.yellow;
                    break;
                case 4:
                    bgImage.color = Color.red;
                    break;
                case 5:
                    bgImage.color = Color.magenta;
                    break;
                case 6:
                    bgImage.color = Color.white;
                    break;
                case 7:
                    bgImage.color = Color.gray;
                    break;
            }

            // Because the test is >= 0, a timer of exactly 0, including a start at the default 0,
            // still changes the color once.
            colortimer -= Time.deltaTime;
        }
    }

    public void ChangeColor(float changeDuration)
    {
        colortimer = changeDuration;
    }
}
