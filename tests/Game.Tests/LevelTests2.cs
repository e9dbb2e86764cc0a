using System;
using UnityEngine;
using Xunit;

// Lava (Level2): its own scripts placed as the level scene holds them, run through the engine loop.
public class LevelTests2
{
    // The level's dialog (it hands the horn), the crow pecking the meat that hangs by its joints, and the horn's action icon.
    static void CrowOnTheMeat()
    {
        Scenes.Make<DialogLevel2>("Dialog");
        var meat = new GameObject("Meat", typeof(HingeJoint2D), typeof(DistanceJoint2D));
        Scenes.Make<ActivatableDialog>("MeatDialog").transform.SetParent(meat.transform);
        var crow = Play.Place<Crow>("Crow", new Vector3(5, 3, 0), typeof(Animator), typeof(AudioSource), typeof(CrowSound));
        crow.gameObject.SetActive(true);
        var action = Play.Place<ActionFearCrow>("FearCrow", new Vector3(5, 3, 0), typeof(SpriteRenderer), typeof(BoxCollider2D));
        action.crow = crow;
        action.gameObject.SetActive(true);
    }

    // The viking's inventory animates the items in his hands with his animator, as the scene's inspector wires it.
    static void Carrier() { var viking = GameObject.Find("Viking"); Scenes.Set(viking.GetComponent<PlayerInventory>(), "itemCarrierAnimator", viking.GetComponent<Animator>()); }

    [Fact]
    public void TheHornScaresTheCrowOnAnArcFlightThatEndsBackAtItsPeckingPoint()
    {
        Play.Start();
        Play.Scene(Level.Lava.GetStringValue(), CrowOnTheMeat, Carrier);
        Singleton<LevelManager>.Instance.RunLevel(Level.Lava, null, false);
        Play.Seconds(5);
        var crow = UnityEngine.Object.FindObjectOfType<Crow>();
        UnityEngine.Object.FindObjectOfType<ActionFearCrow>().ActionTapped();
        Play.Seconds(0.5f);
        Assert.False(LevelManager.ContainsFact(Fact.CrowFeared));
        // The viking's horn animation reaches its blast.
        SceneManager.viking.SendMessage("ItemUseStartedAnimationEvent", ItemName.HORN);
        Play.Seconds(2.5f);
        Assert.True(LevelManager.ContainsFact(Fact.CrowFeared) && LevelManager.ContainsFact(Fact.CrowWasFearedOnce));
        Assert.True(crow.transform.position.y > 3 + 10 && crow.GetComponent<Animator>().GetBool("Fly"));
        Play.Seconds(3);
        Assert.False(LevelManager.ContainsFact(Fact.CrowFeared));
        Assert.True(LevelManager.ContainsFact(Fact.CrowWasFearedOnce));
        Assert.Equal(new Vector3(5, 3, 0), crow.transform.position);
        Assert.True(GameObject.Find("/Meat").GetComponent<HingeJoint2D>().enabled);
    }
}
