/*
 * Renders one Customer and walks it along the factory's action points; the logical position is
 * held in customer.Pos and copied to the transform each frame. SetData links the actor to its
 * customer and factory and builds the visual. Update moves toward the current point, and on
 * arrival MoveNext lets the factory handle the point before the index advances. Past the last
 * point the actor asks the factory to remove it, and OnDespawn undoes the links made in SetData.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CustomerActor : GameBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    /// <summary>
    /// Shared by all customers, it scales only the walking step, not the animator speed.
    /// </summary>
    public static float GlobalSpeed { get; set; } = 1f;
    public Transform actorRoot;
    public GameObject speedEffect;
    public Sprite blasketState;
    private ActorFactory factory;
    private Animator animator;
    private SpriteRenderer blasket;
    private SpriteRenderer stateSprite;
    private GameObject actor;
    public int PosIndex { get; private set; }
    public Action onDespawn { get; set; }
    public Customer customer { get; set; }

    private float timer;
    public void SetData(Customer customer, ActorFactory factory)
    {
        this.factory = factory;
        this.customer = customer;
        this.PosIndex = customer.posIndex;
        transform.position = customer.Pos;
        customer.OnTakeGoods += UpdateBlasket;
        transform.localScale = new Vector3(-1, 1, 1);
        actor = Spawn($"Prefabs/Actors/{customer.actorId}", actorRoot);
        if (actor)
        {
            actor.transform.localPosition = Vector3.zero;
            animator = actor.GetComponentInChildren<Animator>();
            animator.speed = customer.moveSpeed;
            Transform[] children = actor.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                if (child.name == "blasket")
                {
                    blasket = child.GetComponent<SpriteRenderer>();
                    blasket.sprite = SpriteConfig.Instance.GetBlasketSprite(customer);
                }
                else if (child.name == "state")
                {
                    stateSprite = child.GetComponent<SpriteRenderer>();
                    UpdateBlasket();
                }
            }
            SpriteRenderer[] renderers = actor.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var renderer in renderers)
            {
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 0);
                // Slower customers fade in longer: with moveSpeed 2, the fade waits 0.15 s and
                // then lasts 0.25 s.
                renderer.DOFade(1, 0.5f / customer.moveSpeed).SetDelay(0.3f / customer.moveSpeed);
            }

        }
        UpdateEffect();
    }

    [ListenAllEvent(typeof(BuffEvent))]
    void UpdateEffect()
    {
        List<BuffData> buffDatas = this.GetModel<BuffModel>().GetBuffsByType(BuffModel.BuffType.SpeedMultiplied);
        speedEffect.gameObject.SetActive(buffDatas.Count > 0);
    }

    private void UpdateBlasket()
    {
        // Prefabs without a child named state have no stateSprite, so the basket state is never
        // shown for them.
        if (!stateSprite)
        {
            return;
        }
        if (customer.goods.Count > 0)
        {
            stateSprite.sprite = blasketState;
            stateSprite.enabled = true;
        }
        else
        {
            stateSprite.enabled = false;
        }
    }

    public override void OnDespawn()
    {
        base.OnDespawn();

        factory = null;
        // The OnTakeGoods handler is removed before customer is cleared, and onDespawn is cleared
        // after use so it fires once per spawn.
        customer.OnTakeGoods -= UpdateBlasket;
        customer = null;
        if (actor)
        {
            DeSpawn(actor);
            actor = null;
        }
        onDespawn?.Invoke();
        onDespawn = null;
    }

    void Update()
    {
        // SetData must have run before the first Update, because factory is read before customer
        // is checked.
        List<Transform> actionPoints = factory.posTrans;




        if (customer == null || actionPoints == null)
        {
            return;
        }
        if (customer.posIndex >= factory.posTrans.Count)
        {
            factory.RemoveActor(this);
            return;
        }
        float distance = Vector3.Distance(actionPoints[customer.posIndex].position, customer.Pos);
        // The arrival radius grows with speed: at moveSpeed 3, the point counts as reached within
        // 0.1 units.
        if (distance <= customer.moveSpeed / 30)
        {
            MoveNext();
        }
        // Checked again because MoveNext may have pushed the index past the last point.
        if (customer.posIndex >= factory.posTrans.Count)
        {
            factory.RemoveActor(this);
            return;
        }

        Vector3 targetDir = actionPoints[customer.posIndex].position - customer.Pos;
        Vector3 dir = targetDir.normalized;
        if (dir.x > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        Vector3 step = dir * customer.moveSpeed * Time.deltaTime * GlobalSpeed;
        // The step is cut to the remaining vector, so the actor stops on the point instead of
        // passing it.
        if (step.magnitude > targetDir.magnitude)
        {
            step = targetDir;
        }
        customer.Pos += step;
        // Only the transform gets the z offset, which puts faster customers at lower z;
        // customer.Pos keeps its own z.
        float z = customer.Pos.z - customer.moveSpeed / 100;
        transform.position = new Vector3(customer.Pos.x, customer.Pos.y, z);
    }

    private void MoveNext()
    {
        factory.OnActionPointChange(customer);
        customer.posIndex++;
        PosIndex = customer.posIndex;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Dispatch(InputEvent.AddBoxSpeed, this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
}
