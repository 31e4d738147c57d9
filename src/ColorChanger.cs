/*
 * Tints the arrow's material each frame from green toward red as it moves away from the target
 * transform, using half alpha.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    public GameObject arrow;
    public Transform abject;
    public float distance;
    public Color colour;
    public float red;
    public float green;
    //Use this for initialization
    void Start()
    {
        arrow.GetComponent<Renderer>().material.color = new Color(0.00f, 255.00f, 0.00f);
    }

    //Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(arrow.transform.position, abject.position);

        // Dividing by 255 maps distance 0 to pure green and 255 units to pure red; at distance 51,
        // red is 0.2 and green 0.8.
        green = 0.003921569f * (255 - distance);
        red = 0.003921569f * distance;

        arrow.GetComponent<Renderer>().material.color = new Color(red, green,0, 0.5f);
    }

}
