/*
 * Fires pooled arrows from shootRoot every shotTimer seconds, each pushed with a random force
 * between 100 and 120.
 */
using System.Collections;
using UnityEngine;

public class Elf : DieWithGloryScript
{
    public Transform shootRoot;
    public float shotTimer;
    const string ARROW_PATH = "Characters/Elf/Arrow";
    const float MAX_SHOT_FORCE = 120;
    const float MIN_SHOT_FORCE = 100;

    /// <summary>
    /// The empty override replaces the base Start, so the base Start logic does not run for this
    /// enemy.
    /// </summary>
    public override void Start()
    {
    }

    IEnumerator ShotRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(shotTimer);
            Shot();
        }
    }

    void Shot()
    {
        GameObject arrow = PoolManager.GetGameObject(ARROW_PATH);
        arrow.transform.position = shootRoot.transform.position;
        // The arrow copies shootRoot's rotation because ElfArrow pushes along its own right axis.
        arrow.transform.eulerAngles = shootRoot.transform.eulerAngles;

        ElfArrow arrowScript = arrow.GetComponent<ElfArrow>();
        if (arrowScript != null)
        {
            arrowScript.Shot(Random.Range(MIN_SHOT_FORCE, MAX_SHOT_FORCE));
        }
    }
}
