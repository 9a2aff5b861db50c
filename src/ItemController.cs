using UnityEngine;

/// <summary>
/// Button handlers forward to the current battle. They do nothing while BattleController.Instance
/// is null, which lasts until the battle's Start runs.
/// </summary>
public class ItemController : MonoBehaviour {

	/// <summary>
	/// On button click, uses a clue item.
	/// </summary>
	public void UseClueItem(){
		if (BattleController.Instance != null) {
			BattleController.Instance.UseClueItem ();
		}
	}

	/// <summary>
	/// On button click, uses a time item.
	/// </summary>
	public void UseTimeItem(){
		if (BattleController.Instance != null) {
			BattleController.Instance.UseTimeItem ();
		}
	}

	/// <summary>
	/// On button click, uses a shuffle item.
	/// </summary>
	public void UseShuffleItem(){
		if (BattleController.Instance != null) {
			BattleController.Instance.UseShuffleItem ();
		}
	}

	/// <summary>
	/// On button click, uses a skip item.
	/// </summary>
	public void UseSkipItem(){
		if (BattleController.Instance != null) {
			BattleController.Instance.UseSkipItem ();
		}
	}
}
