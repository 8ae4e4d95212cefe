/*
 * Prepares and shows the box-opening panel for a chosen box type. LoadCanvas maps the box to a
 * pair of box and lid sprites and writes the box type into OpenBox.boxSelected, which OpenBox
 * later reads to pick its odds. It then shows the panel and locks the ball and the click collider
 * until OpenBox.ResetAll releases both.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadOpenBoxCanvas : MonoBehaviour {
    /// <summary>
    /// Daily and periodic boxes share their art with other boxes but keep their own enum value, so
    /// OpenBox can still tell them apart.
    /// </summary>
    public enum boxes {caja_amarilla, caja_azul, caja_diaria, caja_negra, caja_periodica, caja_roja, caja_purple, caja_verde}

    //guarda el objeto canvas del Open Box
    [SerializeField]
    private GameObject openBoxCanvas;
    [SerializeField]
    private Image boxImage;
    [SerializeField]
    private Image boxCapImage;
    [SerializeField]
    private OpenBox openBoxManager;
    [SerializeField]
    private BallController ball;
    [SerializeField]
    private Collider2D clickCollider;
    [SerializeField]
    private Sprite[] boxesImages;
    [SerializeField]
    private Sprite[] boxesCaps;


    public void LoadCanvas(boxes box)
    {
        // Any value outside the listed cases leaves the previous sprites and selection unchanged,
        // and the panel still opens.
        switch (box)
        { 
            case boxes.caja_amarilla:
                SetCajaAmarilla(false);
                break;
            case boxes.caja_periodica:
                SetCajaAmarilla();
                break;
            case boxes.caja_azul:
                SetCajaAzul();
                break;
            case boxes.caja_diaria:
                SetCajaRoja();
                break;
            case boxes.caja_roja:
                SetCajaRoja(false);
                break;
            case boxes.caja_verde:
                SetCajaVerde();
                break;
            case boxes.caja_negra:
                SetCajaNegra();
                break;
            case boxes.caja_purple:
                SetCajaPurple();
                break;
        }

        openBoxCanvas.gameObject.SetActive(true);
        // ball and clickCollider are optional, and either may be left unassigned in the inspector.
        if (ball)
        {
            ball.BoxPanelOpen(true);
        }

        if (clickCollider)
        {
            clickCollider.enabled = false;
        }
    }

    /// <summary>
    /// Uses sprite index 0; periodic picks caja_periodica and false picks caja_amarilla. The other
    /// setters use indexes 1 to 5, so both sprite arrays need at least six entries.
    /// </summary>
    private void SetCajaAmarilla(bool periodic = true)
    {
        boxImage.sprite = boxesImages[0];
        boxCapImage.sprite = boxesCaps[0];
        openBoxManager.boxSelected = periodic ? boxes.caja_periodica : boxes.caja_amarilla;
    }
    private void SetCajaAzul()
    {
        boxImage.sprite = boxesImages[1];
        boxCapImage.sprite = boxesCaps[1];
        openBoxManager.boxSelected = boxes.caja_azul;
    }
    private void SetCajaRoja(bool periodic = true)
    {
        boxImage.sprite = boxesImages[2];
        boxCapImage.sprite = boxesCaps[2];
        openBoxManager.boxSelected = periodic ? boxes.caja_diaria : boxes.caja_roja;
    }
    private void SetCajaVerde()
    {
        boxImage.sprite = boxesImages[3];
        boxCapImage.sprite = boxesCaps[3];
        openBoxManager.boxSelected = boxes.caja_verde;
    }
    private void SetCajaNegra()
    {
        boxImage.sprite = boxesImages[4];
        boxCapImage.sprite = boxesCaps[4];
        openBoxManager.boxSelected = boxes.caja_negra;
    }
    private void SetCajaPurple()
    {
        boxImage.sprite = boxesImages[5];
        boxCapImage.sprite = boxesCaps[5];
        openBoxManager.boxSelected = boxes.caja_purple;
    }
}
