/*
 * Swaps the sprite of this object's UI Image among nine assigned frames, with one public method
 * per frame. Each method looks the Image up with GetComponent on every call, so nothing has to be
 * cached in Start first.
 */
using UnityEngine;

public class vAnim : MonoBehaviour
{
    public Sprite pos1;
    public Sprite pos2;
    public Sprite pos3;
    public Sprite pos4;
    public Sprite pos5;
    public Sprite pos6;
    public Sprite pos7;
    public Sprite pos8;
    public Sprite pos9;

    void Start()
    {

    }

    public void Pos1()
    {
        // This targets a UI Image rather than a SpriteRenderer, so it changes a canvas element.
        // Without an Image component, this assignment throws.
        GetComponent<UnityEngine.UI.Image>().sprite = pos1;

    }

    public void Pos2()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos2;

    }

    public void Pos3()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos3;
    }

    public void Pos4()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos4;
    }

    public void Pos5()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos5;
    }

    public void Pos6()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos6;
    }

    public void Pos7()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos7;
    }

    public void Pos8()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = pos8;
    }

    public void Pos9()
    {
        // If a frame field was left unassigned, the Image is given a null sprite.
        GetComponent<UnityEngine.UI.Image>().sprite = pos9;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
