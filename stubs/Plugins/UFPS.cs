// Stand-in for the UFPS damage classes the scripts use (vp_DamageHandler, vp_DamageInfo).
// A small replacement, not the original plugin.
using UnityEngine;

/// <summary>
/// Health of an object that can be damaged.
/// </summary>
public class vp_DamageHandler : MonoBehaviour {

	public float MaxHealth = 100.0f;
	[HideInInspector]
	public float CurrentHealth;

	void Awake()
	{
		CurrentHealth = MaxHealth;
	}//	END Awake.

	/// <summary>
	/// Lowers CurrentHealth by the damage.
	/// </summary>
	public virtual void Damage(vp_DamageInfo damageInfo)
	{
		CurrentHealth -= damageInfo.Damage;
	}//	END Damage.

	/// <summary>
	/// The damage handler on the collider's object or its nearest parent that has one; null if none.
	/// </summary>
	public static vp_DamageHandler GetDamageHandlerOfCollider(Collider col)
	{
		for (Transform t = col.transform; t != null; t = t.parent)
		{
			vp_DamageHandler handler = t.GetComponent<vp_DamageHandler>();
			if (handler != null)
				return handler;
		}
		return null;
	}//	END GetDamageHandlerOfCollider.

}//	END vp_DamageHandler.

/// <summary>
/// One hit: how much damage, who dealt it and of what kind.
/// </summary>
public class vp_DamageInfo {

	public enum DamageType
	{
		Bullet
	}

	public float Damage;
	public Transform Source;
	public DamageType Type;

	public vp_DamageInfo(float damage, Transform source, DamageType type)
	{
		Damage = damage;
		Source = source;
		Type = type;
	}

}//	END vp_DamageInfo.
