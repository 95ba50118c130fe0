using UnityEngine;

/// <summary>
/// Nudges the object 0.1 units along its local x axis each frame, reversing once world x is 4 or
/// less.
/// </summary>
public class MoveBetweenPoints : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * 0.1f);
        if(transform.position.x<=4)
        {
            transform.Translate(-Vector2.right * 0.1f);
        }
        // Exact float comparison, so this branch only runs if x lands precisely on -4.
        if (transform.position.x==-4 )
        {
            transform.Translate(Vector2.right * 0.1f);
        }
        
         
    }
}
