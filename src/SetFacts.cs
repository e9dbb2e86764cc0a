/*
 * A command that runs every SetFact found in Awake under this object, then continues.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SetFacts : CommandAction
{
    protected override void DoInternal(System.Action then)
    {              
        // Each is called without a continuation, so Do supplies a no-op.
        setFacts.ForEach(sf => sf.Do());
        then();
    }

    List<SetFact> setFacts;

    void Awake()
    {
        setFacts = GetComponentsInChildren<SetFact>().ToList();
    }
}
