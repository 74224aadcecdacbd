/*
 * Swaps the sprite shown by this object's SpriteRenderer among six assigned frames, with one
 * public method per frame. The renderer is looked up once in Start and reused by every Pos call.
 */
using UnityEngine;

public class rocketAnim : MonoBehaviour
{
	public Sprite pos1;
	public Sprite pos2;
	public Sprite pos3;
	public Sprite pos4;
	public Sprite pos5;
	public Sprite pos6;
	SpriteRenderer render;
	/// <summary>
	/// Stays false until Start has cached the renderer, so a Pos call made before Start does
	/// nothing instead of touching a null renderer.
	/// </summary>
	bool ready;
	// Start is called before the first frame update
	void Start()
	{
		render = GetComponent<SpriteRenderer>();
		ready = true;
	}


	public void Pos1()
	{
		if (ready)
		{

			render.sprite = pos1;
		}
	}

	public void Pos2()
	{
		if (ready)
		{

			render.sprite = pos2;
		}
	}

	public void Pos3()
	{
		if (ready)
		{

			render.sprite = pos3;
		}
	}

	public void Pos4()
	{
		if (ready)
		{

			render.sprite = pos4;
		}
	}

	public void Pos5()
	{
		if (ready)
		{

			render.sprite = pos5;
		}
	}

	public void Pos6()
	{
		if (ready)
		{

			render.sprite = pos6;
		}
	}
	// Update is called once per frame
	void Update()
	{

	}
}
