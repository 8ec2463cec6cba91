using UnityEngine;

/// <summary>
/// Routes waste between two fillable pools. On a SwitchWaste signal with exactly one pool filled,
/// it closes that pool's waste and opens the other's. It then stops the filled side's fall and runs
/// the other side's fall for a time taken from that waste's motion time scale. The spawner methods
/// recheck the pool state before turning on a fish spawner.
/// </summary>
public class PoolConnection : MonoBehaviour {
	
	public FillablePool leftPool;
	public FillablePool rightpool;
	
	public float spawnerActivationDelay=1.5f;
	
	public Wastefall leftFall;
	public Wastefall rightFall;
	
	public FishSpawner fishSpawner;
	public FishSpawner upwardsFishSpawner;
	
	
	private bool werePoolsFilled=false;
	
	private bool invokingUpwardsSpawner=false;
	
	bool PoolsFilled{
		get{
			return leftPool.Filled && rightpool.Filled;
		}
	}
	
	[Signal]
	void SwitchWaste(){
		
		// Nothing happens when both pools or neither pool is filled.
		if(PoolsFilled)return;
		
		if(!leftPool.Filled && !rightpool.Filled)return;
		
		if(leftPool.Filled){
			leftPool.targetWaste.SendMessage("Close");
			rightpool.targetWaste.SendMessage("Open");
			
			if(leftFall)StopLeftFall();
			
			if(rightFall){
				rightFall.SendMessage("StartWasteFall");
				// The time scale of the target waste's motion is used as the delay in seconds
				// before that fall stops.
				Invoke("StopRightFall",rightpool.targetWaste.motion.timeScale);
			}
			
			
		} else {
			leftPool.targetWaste.SendMessage("Open");
			rightpool.targetWaste.SendMessage("Close");
			
			if(leftFall){
				leftFall.SendMessage("StartWasteFall");
				Invoke("StopLeftFall",leftPool.targetWaste.motion.timeScale);
			}
			
			if(rightFall)StopRightFall();
			
			
		}
		
	}
	
	void StopLeftFall(){
		// Cancelling any pending call lets this be called directly without a later duplicate stop.
		CancelInvoke("StopLeftFall");
		leftFall.SendMessage("StopWasteFall");
	}
	
	void StopRightFall(){
		CancelInvoke("StopRightFall");
		rightFall.SendMessage("StopWasteFall");
	}
	
	void ActivateUpwardsSpawner(){
		invokingUpwardsSpawner=false;
		// The state is checked again when this runs: only the right pool filled with the left
		// empty turns on the upward spawner.
		if(leftPool.Filled || !rightpool.Filled)return;
		
		upwardsFishSpawner.activated=true;
	}
	
	void ActivateSpawner(){
		if(!PoolsFilled)return;
		
		fishSpawner.activated=true;
	}
	
}
