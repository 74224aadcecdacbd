using UnityEngine;

/// <summary>
/// On the main camera: moves each background layer by the camera's movement since previousCamPos,
/// at the layer's own rate (parallax), then keeps the camera's position in previousCamPos.
/// </summary>
public class BackGroundMove : MonoBehaviour
{
    public Transform[] backgrounds;
    // 1 keeps a layer with the camera; lower rates fall behind, so the layer looks farther away.
    public float[] parallaxRates;
    public Vector3 previousCamPos;

    void Start()
    {
        previousCamPos = transform.position;
    }

    void LateUpdate()
    {
        float moved = transform.position.x - previousCamPos.x;
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].position = new Vector3(backgrounds[i].position.x + moved * parallaxRates[i], backgrounds[i].position.y, backgrounds[i].position.z);
        }
        previousCamPos = transform.position;
    }
}
