/*
 * Opens or closes a panel by enabling its Animator and turning two arrow transforms half a turn.
 * ready2Anim blocks further Open and Close calls until StopAnimation disables the Animator and
 * clears the lock. codeAnim blocks those calls entirely.
 */
using UnityEngine;

public class stopAnim : MonoBehaviour
{
    public Transform arrowButton, arrowText;
    public bool codeAnim;
    bool ready2Anim = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void StopAnimation()
    {
        GetComponent<Animator>().enabled = false;
        ready2Anim = true;
    }

    public void Open()
    {
        if (ready2Anim && !codeAnim)
        {
            
            GetComponent<Animator>().enabled = true;
            ready2Anim = false;
            // Open turns the arrows +180 degrees and Close turns them -180, so after one Open and
            // one Close they are back where they started.
            arrowButton.Rotate(0, 0, 180);
            arrowText.Rotate(0, 0, 180);
        }
    }

    public void Close()
    {
        if (ready2Anim && !codeAnim)
        {
            GetComponent<Animator>().enabled = true;
            ready2Anim = false;
            arrowButton.Rotate(0, 0, -180);
            arrowText.Rotate(0, 0, -180);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
