/*
 * Debug keys for global Time.timeScale: Up adds 0.2, Down subtracts 0.2 with a floor of 0, and
 * Space toggles pause.
 */
using UnityEngine;

public class TimeMachine : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.UpArrow) )
        {
            Time.timeScale += 0.2f;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Time.timeScale = System.Math.Max(0f, Time.timeScale - 0.2f);
        }
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Any nonzero scale, such as 1.4, pauses; resuming always gives 1.
			if(Time.timeScale == 0f)
			{
				Time.timeScale = 1f;
			}else
			{
				Time.timeScale = 0f;
			}
		}
	}
}
