using UnityEngine;

/// <summary>
/// Nudges the object 0.1 units along its local x axis each frame, turning back at world x 4 and
/// -4.
/// </summary>
public class MoveBetweenPoints : MonoBehaviour
{
    float direction = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * 0.1f * direction);
        if(transform.position.x>=4)
        {
            direction = -1;
        }
        if (transform.position.x<=-4 )
        {
            direction = 1;
        }
        
         
    }
}
