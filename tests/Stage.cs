using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene at time 0, with the carried statics at a new game's values.</summary>
public abstract class Stage
{
    protected Stage()
    {
        Engine.Reset();
        ControladorIU.vida = 3;
        ControladorIU.totalPontS = null;
        ControladorIU.totalMoedas = null;
        ControladorIU.totaltime = 0;
        Controlador.escolher = 0;
    }

    /// <summary>Runs frames of 1/60 s for that much game time.</summary>
    protected static void Run(float seconds) => Engine.Frames((int)System.Math.Round(seconds * 60));
}
