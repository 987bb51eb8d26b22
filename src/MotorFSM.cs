/// <summary>
/// A rider's state: riding, leaning into a turn, attacking or hurt. Each change plays the rider's animation
/// (MotorPlayerSkinController), whose end brings the rider back (END_ATTACK, END_HURT).
/// </summary>
public class MotorFSM
{
    public enum State
    {
        Run,
        TurnLeft,
        TurnRight,
        Attack,
        Hurt
    }

    public enum Event
    {
        TURNLEFT,
        TURNRIGHT,
        ATTACK,
        END_ATTACK,
        HURT,
        END_HURT
    }

    readonly MotorInput input;
    State state = State.Run;

    public MotorFSM(MotorInput input)
    {
        this.input = input;
    }

    public State currentState()
    {
        return state;
    }

    public void processEvent(Event e, object data)
    {
        // Events that are refused or change nothing leave next equal to the current state.
        State next = state;
        switch (e)
        {
            case Event.ATTACK:
                // An attack starts only from Run or a turn, so an ATTACK while already attacking
                // or hurt is dropped and input.Attack runs once per swing.
                if (state != State.Attack && state != State.Hurt)
                {
                    next = State.Attack;
                    input.Attack();
                }
                break;
            case Event.HURT:
                // HURT is taken in any state, including Hurt itself.
                next = State.Hurt;
                break;
            case Event.END_ATTACK:
            case Event.END_HURT:
                next = State.Run;
                break;
            case Event.TURNLEFT:
                // The rider leans left only while Horizontal is below zero; otherwise the same
                // event returns it to Run.
                next = input.Horizontal < 0 ? State.TurnLeft : State.Run;
                break;
            case Event.TURNRIGHT:
                next = input.Horizontal > 0 ? State.TurnRight : State.Run;
                break;
        }
        // No change means no animation, but a second HURT still replays the hurt animation.
        if (next == state && e != Event.HURT)
        {
            return;
        }
        State last = state;
        state = next;
        // The skin is looked up on every change; without a skin or its player the state still
        // changes, with no animation.
        MotorPlayerSkinController skin = input.GetComponentInChildren<MotorPlayerSkinController>();
        if (skin != null && skin.player != null)
        {
            skin.PlayAnimation(next, last);
        }
    }
}
