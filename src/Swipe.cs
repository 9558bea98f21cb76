using UnityEngine;

public class Swipe : MonoBehaviour
{
    Vector3 fp; //first finger position
    Vector3 lp;   //last finger position
    float dragDistance;  //minimum distance for a swipe to be registered
    public CardController CC;
    bool first;
    // Start is called before the first frame update
    void Start()
    {
        // Integer math on the pixel height: 1080 * 15 / 100 gives 162 pixels.
        dragDistance = Screen.height * 15 / 100; //dragDistance is 15% height of the screen
    }
    
    // Update is called once per frame
    void Update()
    {
        // Only single-finger gestures count; a second finger stops tracking, so the ending phase
        // is missed.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                lp = touch.position;  //last touch position
               
                //Check if drag distance is greater than 15% of the screen height
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if (lp.x > fp.x)  //If the movement was to the right
                        {   //Right swipe
                            // CC must be assigned before any swipe, otherwise this line throws.
                            CC.CardRight();
                        }
                        else
                        {   //Left swipe
                            CC.CardLeft();
                        }
                    }
                }
            }
        }
    }
}
