/*
 * Runs two agents through five half-second frames. Each agent starts in Wander and moves to Chase
 * once another agent lies within 3 units. Chase reverts to Wander after one second in it. A Global
 * state that handles messages takes those that Chase declines.
 */
using System;
using UnityEngine;

// The engine's part: places agents, then each frame sets Time.time forward and ticks them.
var chase = new Step("Chase", false, agent =>
{
    if (agent.Machine.TimeInState() >= 1)
        agent.Machine.RevertState();
});
var wander = new Step("Wander", true, agent =>
{
    int near = EntityManager.Instance.GetEntitiesInRadius(agent.Position, 3, agent).Count;
    Console.WriteLine($"  {near} neighbours");
    if (near > 0)
        agent.Machine.ChangeState(chase);
});
// The agents are 2 units apart, so each counts the other as a neighbour on its first tick.
var agents = new[] { new Agent(0), new Agent(2) };
foreach (var agent in agents)
{
    EntityManager.Register(agent);
    agent.Machine.SetGlobalState(new Step("Global", true, null));
    agent.Machine.SetInitialState(wander);
}
for (int frame = 0; frame < 5; frame++)
{
    Time.time = frame * 0.5f;
    foreach (var agent in agents)
    {
        agent.Machine.Tick();
        // Sent after the tick, before any change it queued takes effect: frame 0's messages reach
        // Wander, while Chase declines frame 2's and they go to Global.
        if (frame % 2 == 0)
            agent.Machine.HandleMessage(new EntityMessage());
    }
}

public class Agent : Entity
{
    public StateMachine<Agent> Machine;

    public Agent(float x)
    {
        Position = new Vector3(x, 0, 0);
        Machine = new StateMachine<Agent>(this);
    }
}

public class Step(string name, bool handles, Action<Agent> decide) : State<Agent>
{
    public override void OnEnter(Agent agent) => Say(agent, "enters");
    public override void OnExit(Agent agent) => Say(agent, "leaves");

    public override void OnExecute(Agent agent)
    {
        Say(agent, $"has been {agent.Machine.TimeInState()}s in");
        decide(agent);
    }

    public override bool HandleMessage(Agent agent, EntityMessage message)
    {
        if (handles)
            Say(agent, "handles a message in");
        return handles;
    }

    private void Say(Agent agent, string what) => Console.WriteLine($"{Time.time}s agent {agent.Position.x} {what} {name}");
}
