using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    public GameObject player;
    public float maxTime; //Total Time
    public float minSwipeDist;  //Total Distance

    float startTime, endTime, swipeDistance, swipeTime;

    Vector3 startPos, endPos;
    RaycastHit hit;
    Ray ray;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch controlTouch = Input.GetTouch(0);
            if (controlTouch.phase == TouchPhase.Began)
            {
                startTime = Time.time;
                startPos = controlTouch.position;
            }
            if (controlTouch.phase == TouchPhase.Ended)
            {
                endTime = Time.time;
                endPos = controlTouch.position;


                swipeDistance = (endPos - startPos).magnitude;
                swipeTime = endTime - startTime;

                if (swipeTime < maxTime && swipeDistance > minSwipeDist)
                {
                    swipe();
                }
                if (swipeDistance < minSwipeDist)
                {
                    swipeDistance = 0; //Setting to 0 in this block so that touchstay will only be counted
                }
                if (swipeDistance == 0)
                {
                    if (!PlayerScript.isPauseClicked)
                    {
                        player.GetComponent<PlayerScript>().Hit();
                    } else
                    {
                        PlayerScript.isPauseClicked = false;
                    }
                }
            }
        }
    }

    void swipe()
    {
        //y direction represents-
        /*
		 * Top -> Jump  : controlTouch position at endPos
		 * Down -> Slide: controlTouch position at endPos
		 * 
		 * */
        Vector2 direction = endPos - startPos;
        if (Mathf.Abs(direction.x) < Mathf.Abs(direction.y))
        {
            if (direction.y > 0)//upwards swipe
            {
                player.GetComponent<PlayerScript>().Jump();
            }
            if (direction.y < 0) //Down swipe
            {
                player.GetComponent<PlayerScript>().slide();
            }
        }
    }

}
