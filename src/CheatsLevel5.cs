/*
 * Provides a debug helper that jumps the level to its battle setup from the Inspector context
 * menu. PrepareToBattle hides whichever Jabberwocky variants are assigned and moves every assigned
 * Zoye and Mel variant to the cannon and the wheel. It then loads both cannons, fixing the right
 * one first, powers the force-field generator and records QuestMast. The null checks let one
 * component serve scenes where only one variant of each character is assigned.
 */
using UnityEngine;

public class CheatsLevel5 : MonoBehaviour
{
   public ShipBattle shipBattle;
   public ShipCannon cannonLeft;
   public ShipCannon cannonRight;
   public ForceFieldGenerator ffg;
   public EnemyShip enemyShip;
   public WayPoint defeatWaypoint;
   public BombSwitcher bombSwitcher;
   public ZoyeVar1 zoye1;
   public ZoyeVar2 zoye2;
   public ZoyeVar3 zoye3;
   public MelVar1 mel1;
   public MelVar2 mel2;
   public MelVar3 mel3;
   public KindJabberwockyLevel5 jab1;
   public AngryJabberwockyLevel5Var2 jab2;
   public AngryJabberwockyLevel5Var3 jab3;
   public WayPoint firstAttackPoint;
   public WayPoint thirdAttackPoint;

   private void DisableJabb()
   {
      // Each variant is optional; unassigned ones are skipped.
      if( jab1 != null )
      {
         jab1.gameObject.SetActive(false);
      }

      if( jab2 != null )
      {
         jab2.gameObject.SetActive(false);
      }

      if( jab3 != null )
      {
         jab3.gameObject.SetActive(false);
      }
   }
   private void PlaceZoyeToCannon()
   {
      if( zoye1 != null )
      {
         zoye1.PlaceToCannon();
      }

      if( zoye2 != null )
      {
         zoye2.PlaceToCannon();
      }

      if( zoye3 != null )
      {
         zoye3.PlaceToCannon();
      }
   }

   private void PlaceMelToWheel()
   {
      if( mel1 != null )
      {
         mel1.PlaceToWheel();
      }

      if( mel2 != null )
      {
         mel2.PlaceToWheel();
      }

      if( mel3 != null )
      {
         mel3.PlaceToWheel();
      }
   }

   [ContextMenu("Prepare to battle")]
   public void PrepareToBattle()
   {
      Debug.Log("Prepare to battle");
      DisableJabb();
      PlaceZoyeToCannon();
      PlaceMelToWheel();
      cannonLeft.LoadBullet();
      // Only the right cannon gets Fix before LoadBullet; the left is loaded as it is.
      cannonRight.Fix();
      cannonRight.LoadBullet();
      ffg.IsPowered = true;
      LevelManager.SetFact(Fact.QuestMast);
   }

   private void Update()
   {

   }
}
