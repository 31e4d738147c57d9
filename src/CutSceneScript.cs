/*
 * Runs a timed refuelling cutscene. Both canvases are hidden for 2 s, then Canvas2 shows while an
 * oil filler bar grows in small steps with pouring audio. When the bar is full, this camera, the
 * particles and the worker are turned off and the truck's physics are released. After 2 more
 * seconds the objective dialog and the main Canvas appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneScript : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject Canvas2;
    public GameObject Truck;
    public GameObject Objective_dialog;
    public GameObject oil_particles;
    public GameObject worker;
    public GameObject oilfiller_front;
    public bool Once;
    void Awake()
    {
        StartCoroutine(loadingwait());
    }
    void Update()
    {
    }
    IEnumerator Wait_for_Cutscene()
    {
        yield return new WaitForSeconds(2.00f);
        Objective_dialog.SetActive(true);
        Canvas2.SetActive(false);
        Canvas.SetActive(true);
        Once = false;
    }
    IEnumerator loadingwait()
    {
        Canvas.SetActive(false);
        Canvas2.SetActive(false);
        yield return new WaitForSeconds(2.00f);
        Canvas2.SetActive(true);
        StartCoroutine(wait_for_fuel());
    }
    IEnumerator wait_for_fuel()
    {
        // Each growth step starts a fresh call of this coroutine, so Once keeps the audio from
        // restarting every step.
        if (Once == false)
        {
            Once = true;
            GameObject.Find("OIL POURING").GetComponent<AudioSource>().Play();

        }
        yield return new WaitForSeconds(0.01f);
        // Adds 2 to the x scale every 0.01 s or more; starting from 0, that takes 136 steps to
        // pass 270.1.
        if (oilfiller_front.transform.localScale.x < 270.1)
        {
            oilfiller_front.transform.localScale = new Vector3(oilfiller_front.transform.localScale.x + 2, oilfiller_front.transform.localScale.y, oilfiller_front.transform.localScale.z);
            StartCoroutine(wait_for_fuel());
        }
        if (oilfiller_front.transform.localScale.x >= 270.1)
        {
            gameObject.GetComponent<Camera>().enabled = false;
            oil_particles.SetActive(false);
            worker.SetActive(false);
            GameObject.Find("OIL POURING").GetComponent<AudioSource>().Stop();
            // Turning off kinematic mode hands the truck back to physics.
            Truck.GetComponent<Rigidbody>().isKinematic = false;
            StartCoroutine(Wait_for_Cutscene());
        }
    }
}
