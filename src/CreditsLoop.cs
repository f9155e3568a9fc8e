using UnityEngine;

public class CreditsLoop : MonoBehaviour {

    float speed = 0.25f;
    Vector3 initPos = new Vector3(0,-1000,0);
	// Use this for initialization
	void Start () {
        transform.localPosition = initPos;
	
	}
    /// <summary>
    /// Resetting on enable restarts the scroll each time the credits reopen.
    /// </summary>
    void OnEnable()
    {
        transform.localPosition = initPos;
    }
	// Update is called once per frame
	void Update () {
	    // Past y 1100 the text wraps back to its start at -1000.
	    if(transform.localPosition.y > 1100f)
        {
            transform.localPosition = initPos;
        }
        transform.Translate(Vector3.up * Time.deltaTime * speed);
	}
}
