/*
 * Swaps the sprite on this object's SpriteRenderer among ten assigned frames, with one public
 * method per frame. Each call looks the renderer up with GetComponent, so no setup step is needed,
 * but every call pays for that lookup.
 */
using UnityEngine;


public class sharkAnim : MonoBehaviour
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
    public Sprite pos10;

    void Start()
    {

    }

    public void Pos1()
    {
        // There is no guard here: if the object has no SpriteRenderer, GetComponent returns null
        // and this assignment throws.
        GetComponent<SpriteRenderer>().sprite = pos1;

    }

    public void Pos2()
    {
        GetComponent<SpriteRenderer>().sprite = pos2;

    }

    public void Pos3()
    {
        GetComponent<SpriteRenderer>().sprite = pos3;
    }

    public void Pos4()
    {
        GetComponent<SpriteRenderer>().sprite = pos4;
    }

    public void Pos5()
    {
        GetComponent<SpriteRenderer>().sprite = pos5;
    }

    public void Pos6()
    {
        GetComponent<SpriteRenderer>().sprite = pos6;
    }

    public void Pos7()
    {
        GetComponent<SpriteRenderer>().sprite = pos7;
    }

    public void Pos8()
    {
        GetComponent<SpriteRenderer>().sprite = pos8;
    }

    public void Pos9()
    {
        GetComponent<SpriteRenderer>().sprite = pos9;
    }

    public void Pos10()
    {
        // If a frame field was left unassigned, the renderer is given a null sprite and shows
        // nothing.
        GetComponent<SpriteRenderer>().sprite = pos10;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
