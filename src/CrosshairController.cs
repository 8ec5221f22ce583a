/*
 * Turns left mouse clicks into SHOT events once a round has begun. Start clears the flag and
 * subscribes to START_ROUND, whose handler sets it. Each click then casts a ray from the main
 * camera through the cursor, and a hit on an object carrying CharacterAI fires SHOT with that
 * character's id.
 */
using UnityEngine;

public class CrosshairController : MonoBehaviour
{
    /// <summary>
    /// Maximum ray length in world units; objects beyond it can't be shot.
    /// </summary>
    [SerializeField] private float range;
    [SerializeField] private LayerMask mask;

    private bool started;

    private void Start()
    {
        this.started = false;
        EventManager.Subscribe(EventsID.START_ROUND, SetStarted);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.START_ROUND, SetStarted);
    }

    private void SetStarted(EventArgs args)
    {
        this.started = true;
    }

    private void Update()
    {
        // GetMouseButtonDown is true only on the frame the button goes down, so holding it shoots
        // once.
        if (started && Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                
            // Only the collider's own object is checked for CharacterAI, not its parents. Colliders
            // outside the mask field's layers are passed through.
            if (Physics.Raycast(ray, out hit, this.range, this.mask))
            {
                CharacterAI characterAI = hit.transform.GetComponent<CharacterAI>();

                if(characterAI != null)
                {
                    EventManager.Fire(EventsID.SHOT, new RoundMediator.ShotArgs(characterAI.Id));
                }
            }
        }
    }
}
