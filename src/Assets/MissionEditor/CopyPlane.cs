/*
 * Mirrors a set of A targets onto B targets, in the editor as well as in play mode. Each Update
 * copies the Target state from targetsA[i] to targetsB[i], plus the Airplane or TargetShip fields
 * where A has them. Mission objective entries, and copied plane enemy and waypoint references,
 * that point at an A transform are moved to its B partner.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class CopyPlane : MonoBehaviour
{
	/// <summary>
	/// Owns the objectives whose enemy, friendly and targets arrays get rewritten; with none
	/// assigned, Update does nothing.
	/// </summary>
	public Mission mission;
	public Target[] targetsA;
	public Target[] targetsB;

	public virtual void Update ()
	{
		int i;

		if(mission == null)
		 return;

		// Pairs are matched by index, and the B partner must carry the same Airplane or TargetShip
		// component as its A target.
		for ( i=0 ; i<targetsA.Length ; i++)
		{
		    ReplaceTarget(targetsA[i], targetsB[i]);

			if(targetsA[i].GetComponent<Airplane>() != null)
		      ReplacePlane(targetsA[i].GetComponent<Airplane>(), targetsB[i].GetComponent<Airplane>());
		    else if(targetsA[i].GetComponent<TargetShip>() != null)
		      ReplaceShip(targetsA[i].GetComponent<TargetShip>(), targetsB[i].GetComponent<TargetShip>());
	    }
	}

	public virtual void ReplaceTarget( Target targetA , Target targetB)
	{
		int i;
		int j;

        // Active state mirrors A's, so hiding an A object in the editor hides its partner too.
        if(targetA.gameObject.activeSelf)
	      targetB.gameObject.SetActive(true);
	    else
	      targetB.gameObject.SetActive(false);
	    targetB.transform.position = targetA.transform.position;
	    targetB.transform.rotation = targetA.transform.rotation;
	    targetB.tag = targetA.tag;
	    targetB.type = targetA.type;
	    targetB.fullblood = targetA.fullblood;
	    targetB.blood = targetA.blood;
	    targetB.isDead = targetA.isDead;
	    targetB.isInvincible = targetA.isInvincible;
	    targetB.isTurret = targetA.isTurret;

	    // Every objective slot holding A's transform now holds B's; later frames find no A
	    // reference and change nothing.
	    for(j=0 ; j<mission.objectives.Length ; j++)
		{
		  for(i=0 ; i<mission.objectives[j].enemy.Length ; i++)
		  {
		    if(mission.objectives[j].enemy[i] == targetA.transform)
		      mission.objectives[j].enemy[i] = targetB.transform;
		  }
		  for(i=0 ; i<mission.objectives[j].friendly.Length ; i++)
		  {
		    if(mission.objectives[j].friendly[i] == targetA.transform)
		      mission.objectives[j].friendly[i] = targetB.transform;
		  }
		  for(i=0 ; i<mission.objectives[j].targets.Length ; i++)
		  {
		    if(mission.objectives[j].targets[i] == targetA.transform)
		      mission.objectives[j].targets[i] = targetB.transform;
		  }
		}
	}

	public virtual void ReplaceShip( TargetShip shipA , TargetShip shipB)
	{
	   shipB.isKinematic = shipA.isKinematic;
	   shipB.addForce = shipA.addForce;
	   shipB.addTorq = shipA.addTorq;
	   shipB.deadTorq = shipA.deadTorq;
	}

	public virtual void ReplacePlane( Airplane planeA , Airplane planeB)
	{
	   int i;
	   int j;

       planeB.EPitch = planeA.EPitch;
       planeB.grounded = planeA.grounded;
       // Only the first four spec entries are copied, so both arrays need at least four.
       planeB.spec[0] = planeA.spec[0];
       planeB.spec[1] = planeA.spec[1];
       planeB.spec[2] = planeA.spec[2];
       planeB.spec[3] = planeA.spec[3];
       planeB.ai_state = planeA.ai_state;
       planeB.next_state = planeA.next_state;
       planeB.sub_state = planeA.sub_state;
       planeB.ai_strenthR = planeA.ai_strenthR;
       planeB.ai_strenthP = planeA.ai_strenthP;
       planeB.ai_initSpeed = planeA.ai_initSpeed;

       planeB.enemy = planeA.enemy;
       planeB.rebornPoint = planeA.rebornPoint;
       planeB.wp_i = planeA.wp_i;
       planeB.leader = planeA.leader;
       planeB.chaseDistance = planeA.chaseDistance;
       planeB.breakVector = planeA.breakVector;
       planeB.kamikaze = planeA.kamikaze;
       planeB.takeoffDelay = planeA.takeoffDelay;
       planeB.bombingCount = planeA.bombingCount;
       planeB.rebornCount = planeA.rebornCount;
       planeB.sec_weapon = planeA.sec_weapon;

       // If the copied enemy is one of targetsA, it is remapped to the partner at that index; for
       // example, an enemy of targetsA[2] becomes targetsB[2].
       for ( i=0 ; i<targetsA.Length ; i++)
	   {
          if(planeA.enemy == targetsA[i].transform)
          planeB.enemy = targetsB[i].transform;
       }
       // A fresh array keeps planeB from sharing planeA's waypoint list, whose entries are then
       // remapped the same way.
       planeB.waypoint = new Transform[planeA.waypoint.Length];
       for ( j=0 ; j<planeB.waypoint.Length ; j++)
	   {
	      planeB.waypoint[j] = planeA.waypoint[j];
	      for ( i = 0 ; i<targetsA.Length ; i++)
	      {
	         if(planeB.waypoint[j] == targetsA[i].transform)
		     planeB.waypoint[j] = targetsB[i].transform;
	      }
	   }
	}

	public virtual void Main ()
	{
	}

}
