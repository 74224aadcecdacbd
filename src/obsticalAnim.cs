using UnityEngine;

/// <summary>
/// Swaps the obstacle between two sprites; Pos1 and Pos2 are public so animation events or other
/// scripts can call them.
/// </summary>
public class obsticalAnim : MonoBehaviour
{
    public Sprite pos1, pos2;
    // Use this for initialization
    private void Start()
    {


    }

    public void Pos1()
    {
        GetComponent<SpriteRenderer>().sprite = pos1;
    }

    public void Pos2()
    {
        GetComponent<SpriteRenderer>().sprite = pos2;
    }
    // Update is called once per frame
    private void Update()
    {

    }
}
