/*
 * While ready, drops a bomb with a sound after each random delay of 0.1 to 1 s, spawning it 5
 * units left of and 1 above the pirate at z 6.
 */
using UnityEngine;

public class pirateScript : MonoBehaviour
{
    private float timer;
    public GameObject bomb;
    public bool ready;
    private float audioVul;
    public AudioClip sound;

    void Start()
    {
        audioVul = PlayerPrefs.GetFloat("audiovul", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (ready)
        {
            // timer starts at 0, so the first bomb falls on the first frame that ready is true.
            if (timer <= 0)
            {
                AudioSource.PlayClipAtPoint(sound, transform.position,audioVul);
                Instantiate(bomb, new Vector3(this.transform.position.x - 5, this.transform.position.y + 1, 6f), bomb.transform.rotation);
                timer = Random.Range(0.1f, 1f);
            }
            timer -= Time.deltaTime * 1;
        }

    }
}
