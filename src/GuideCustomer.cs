/*
 * Guide step that spawns a customer, follows it with a highlight mask and hand, and ends after
 * three clicks. PlayAnim creates the customer and sets state 0, and Update keeps the mask on the
 * actor. When the actor reaches position index 3, customer movement freezes and a talk opens; the
 * talk's callback sets state 1, and the next frame shows the hand and registers the mask with
 * GuideMask. On the third AddBoxSpeed input the mask is removed, mask2 flies to the object found
 * by targetID, and the step stops one second later.
 */
using DG.Tweening;
using UnityEngine;

public class GuideCustomer : GuideItem
{
    public Identity targetID;
    public RectTransform mask;
    public RectTransform mask2;
    public RectTransform hand;
    public string talkText;
    public Vector2 size;

    public Vector3 offset;
    private bool isPlaying;

    private CustomerActor actor;

    int state;

    public override void PlayAnim()
    {
        base.PlayAnim();
        isPlaying = true;
        Customer customer = ActorFactory.Instance.CreateCustomer();
        customer.moveSpeed = 2;
        actor = ActorFactory.Instance.AddActor(customer);

        mask.gameObject.SetActive(true);
        mask.sizeDelta = size;
        UpdateMaskPos();
        state = 0;
    }

    public override void StopAnim()
    {
        base.StopAnim();
        actor = null;
        // Restores the customer speed that Update set to 0 at the stop point.
        CustomerActor.GlobalSpeed = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlaying && actor)
        {
            UpdateMaskPos();
            if (state == 0 && actor.PosIndex == 3)
            {
                CustomerActor.GlobalSpeed = 0;
                guideView.SetTalk(talkText, () => { state = 1; });
                // -1 is an idle state, so the talk starts only once; the callback moves the state
                // on.
                state = -1;
            }
            else if (state == 1)
            {
                hand.gameObject.SetActive(true);
                GuideMask.Instance.AddMask(mask);
                
                mask2.gameObject.SetActive(true);
                state = -1;
            }
        }
    }

    [ListenEventType(InputEvent.AddBoxSpeed)]
    private async void AddBoxSpeed(CustomerActor actor)
    {
        
        clickNum++;
        if (clickNum >=3)
        {
            eventListener.DeRegister();
            GuideMask.Instance.RemoveMask(mask);
            hand.gameObject.SetActive(false);
            mask.gameObject.SetActive(false);
            isPlaying = false;
            GameObject target = await Singleton<IdentityManager>.Instance.Get(targetID);
            
            mask2.DOMove(target.transform.position,1).onComplete = () =>
            {
                DoAction(Stop,1);
            };
        }
    }

    private void UpdateMaskPos()
    {
        // z is dropped to 0 before the offset is added, so the actor's depth does not carry over.
        mask.position = new Vector3(actor.transform.position.x, actor.transform.position.y, 0)+offset;
        hand.position = mask.position;
    }

    private int clickNum;
}
