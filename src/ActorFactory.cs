/*
 * Spawns and removes the customer actors that walk the shop path, and keeps them in step with
 * GameModel's customer list. Start builds an actor for each saved customer. A
 * GameEvent.OnAddCustomer event, or a direct AddActor(null), first creates a new weighted-random
 * customer. CustomerActor reports each reached point through OnActionPointChange, which turns the
 * point into a shelf pick-up and signals when the customer leaves.
 */
using GameConfig;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ActorFactory : GameBehaviour
{
    public List<Transform> posTrans;
    public GameObject customerPrefab;
    public Transform spwnPos;
    private List<CustomerActor> actors = new List<CustomerActor>();
    /// <summary>
    /// Maps a customer's point index to a shelf index, with -1 for points that have no shelf; for
    /// example, point 5 takes from shelf 3.
    /// </summary>
    private int[] posID = new int[] { -1, 0, 1, 2, -1, 3, 4, 5, -1 };
    public List<CustomerActor> Actors { get { return actors; } }
    public static ActorFactory Instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }
    protected override void Start()
    {
        base.Start();

        List<Customer> customers = this.GetModel<GameModel>().customers;
        foreach (Customer customer in customers)
        {
            AddActor(customer);
        }
    }
    [ListenEventType(GameEvent.OnAddCustomer)]
    public CustomerActor AddActor(Customer customer)
    {
        ProfilerSample.BeginSample("AddActor",this);
        if (customer == null)
        {
            customer = CreateCustomer();
            this.GetModel<GameModel>().AddCustomer(customer);
        }
        CustomerActor actor = Spawn(customerPrefab, transform).GetComponent<CustomerActor>();
        actor.SetData(customer, this);
        actors.Add(actor);
        ProfilerSample.EndSample();
        return actor;
    }

    public Customer CreateCustomer()
    {

        Customer customer = new Customer();

        List<GuestVaule> guestValues = this.GetConfig<GuestVauleCfg>().configs;
        float totalPro = guestValues.Sum(a => a.RefreshPro);
        // Weighted pick: with weights 1 and 3 and a draw of 2.5, the first check fails and 1 is
        // subtracted, and then 1.5 < 3 selects the second guest.
        float randomPro = UnityEngine.Random.Range(0, totalPro);
        customer.Pos = spwnPos.position;
        customer.blasketId = UnityEngine.Random.Range(0, SpriteConfig.Instance.blaskets.Length);
        GuestVaule guest = null;
        foreach (GuestVaule guestValue in guestValues)
        {
            if (randomPro < guestValue.RefreshPro)
            {
                guest = guestValue;
                break;
            }
            else
            {
                randomPro -= guestValue.RefreshPro;
            }
        }
        // If no guest was selected, actorId and moveSpeed keep their defaults.
        if (guest != null)
        {
            customer.actorId = guest.id;
            customer.moveSpeed = UnityEngine.Random.Range(customer.Vo.MinSpeed, customer.Vo.MaxSpeed);
        }
        return customer;
    }


    public void RemoveActor(CustomerActor actor)
    {
        ProfilerSample.BeginSample("RemoveActor", this);
        this.GetModel<GameModel>().RemoveCustomer(actor.customer);
        actors.Remove(actor);
        DeSpawn(actor.gameObject);
        ProfilerSample.EndSample();
    }




    public void OnActionPointChange(Customer customer)
    {
        int pos = posID[customer.posIndex];
        if (pos >= 0)
        {
            customer.TakeGoodsFromShelf(pos);

        }
        // Index Length - 2, which is 7, is the point where the customer is announced as leaving.
        if (customer.posIndex == posID.Length - 2)
        {
            this.Dispatch(GameEvent.OnCustomerOut, customer);
        }
    }

}
