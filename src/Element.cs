/*
 * Holds a saved item with a level and a Selling, Idle or Boxing state, and mirrors both into
 * TriggerValue observers. Setting the state resets Timer for the new state and dispatches
 * OnElementStateUpdate. After loading, the constructor copies the restored fields into the
 * triggers.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class Element : Entity
{
    [Serialize("state", false)]
    private State _state;
    [Serialize("Level", false)]
    private int level = 0;

    /// <summary>
    /// Not serialized; after loading, these are seeded from the restored fields in the
    /// deserialization constructor.
    /// </summary>
    public TriggerValue<State> stateTrigger = new TriggerValue<State>();
    public TriggerValue<int> levelTrigger = new TriggerValue<int>();

    public enum State
    {
        Selling,
        Idle,
        Boxing
    }

    public enum SourceType
    {
        Normal,
        Buy,
        Reward
    }

    [Serialize("SourceType", false)]
    public SourceType sourceType { get; set; }

    [Serialize("Timer", false)]
    public double Timer { get; set; }

    public Element() : base()
    {

    }

    public Element(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // Restored values go straight into the triggers, so no state-change event or Timer reset
        // happens on load.
        stateTrigger.Value = _state;
        levelTrigger.Value = Level;
    }

    public GameConfig.ElemtValue Vo { get { return GetConfig<GameConfig.ElemtValue>(Level); } }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Writes go through levelTrigger so listeners see level changes; the Selling timer reads Vo,
    /// which is keyed by this level.
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            levelTrigger.Value = value;
        }
    }

    public State state
    {
        set
        {
            // Setting the same state again changes nothing. _state starts as Selling (enum value
            // 0), so assigning Selling to a new element leaves Timer at 0.
            if (_state == value)
            {
                return;
            }
            _state = value;
            stateTrigger.Value = value;
            switch (value)
            {
                case State.Idle:
                    Timer = 0;
                    break;
                case State.Selling:
                    // Depends on Level; in an object initializer, Level must be set before state =
                    // Selling or the wrong config row is used.
                    Timer = Vo.GuestReflash;
                    break;
                case State.Boxing:
                    Timer = GetModel<StateModel>().basicData.BoxOpenTime;
                    break;
            }
            Dispatch(GameEvent.OnElementStateUpdate, this);
        }
        get
        {
            return _state;
        }
    }
}
