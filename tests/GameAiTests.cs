/*
 * Checks neighbour lookup, and uses a logging state to check the state machine's rules: changes
 * wait until Tick, TimeInState counts from the last applied change, and a message the current
 * state declines passes to the global one. xUnit makes a new instance per test, so _machine and
 * _log start fresh.
 */
using UnityEngine;
using Xunit;

// One class, so that the shared Time.time and EntityManager.Instance serve one test at a time.
public class GameAiTests
{
    private readonly StateMachine<Entity> _machine = new StateMachine<Entity>(new Entity());
    private string _log = "";

    // Logs "+A" on entering A, "A" on executing it, "-A" on leaving it, "A?" on a message.
    private class LogState(GameAiTests test, string name, bool handles = false) : State<Entity>
    {
        public override void OnEnter(Entity entity) => test._log += "+" + name + " ";
        public override void OnExecute(Entity entity) => test._log += name + " ";
        public override void OnExit(Entity entity) => test._log += "-" + name + " ";

        public override bool HandleMessage(Entity entity, EntityMessage message)
        {
            test._log += name + "? ";
            return handles;
        }
    }

    [Fact]
    public void NeighboursAreStrictlyInsideTheRadius()
    {
        var centre = new Entity { Position = new Vector3(100, 0, 0) };
        var inside = new Entity { Position = new Vector3(102, 2, 0) };
        // This one is exactly 3 from the centre and is excluded; inside is √8 away, and centre is
        // left out as the excluded entity.
        var onRadius = new Entity { Position = new Vector3(103, 0, 0) };
        foreach (var entity in new[] { centre, inside, onRadius })
            EntityManager.Register(entity);

        Assert.Equal(new[] { inside }, EntityManager.Instance.GetEntitiesInRadius(centre.Position, 3, centre));
    }

    [Fact]
    public void ChangesApplyOnTick()
    {
        State<Entity> a = new LogState(this, "A"), c = new LogState(this, "C");

        _machine.SetInitialState(a);
        // With no earlier state, this revert leaves A in place.
        _machine.RevertState();
        _machine.Tick();
        // B is replaced before any Tick, so it is never entered, and the later revert goes back to
        // A.
        _machine.ChangeState(new LogState(this, "B"));
        _machine.ChangeState(c);
        _machine.Tick();
        Assert.Same(c, _machine.GetCurrentState());
        _machine.RevertState();
        _machine.Tick();
        Assert.Equal("+A A -A +C C -C +A A ", _log);
    }

    [Fact]
    public void TimeInStateRestartsOnChange()
    {
        Time.time = 10;
        _machine.SetInitialState(new LogState(this, "A"));
        Time.time = 12.5f;
        Assert.Equal(2.5f, _machine.TimeInState());
        _machine.ChangeState(new LogState(this, "B"));
        _machine.Tick();
        Time.time = 13;
        Assert.Equal(0.5f, _machine.TimeInState());
    }

    [Fact]
    public void GlobalStateGetsWhatTheCurrentOneLeaves()
    {
        var message = new EntityMessage();
        // With no current state yet, the global one answers alone.
        _machine.SetGlobalState(new LogState(this, "G", true));
        Assert.True(_machine.HandleMessage(message));
        _machine.SetInitialState(new LogState(this, "A", true));
        Assert.True(_machine.HandleMessage(message));
        _machine.ChangeState(new LogState(this, "B"));
        // Tick runs only B here; the log shows no OnExecute of the global G.
        _machine.Tick();
        Assert.True(_machine.HandleMessage(message));
        _machine.SetGlobalState(new LogState(this, "H"));
        // B declines and H declines too, so the machine reports false.
        Assert.False(_machine.HandleMessage(message));
        Assert.Equal("G? +A A? -A +B B B? G? B? H? ", _log);
    }
}
