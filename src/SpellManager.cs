/*
 * Spawns spell prefabs from a list indexed by the spell type's numeric value. Each spawned object
 * needs a SpellUnit, which receives the normalized flight direction. SpellUnit then moves it each
 * frame.
 */
using UnityEngine;
public class SpellManager : MonoBehaviour
{
	public static SpellManager instace; // единственный экземпляр класса
	public GameObject[] SpellEmiterList;

void Awake()
		{
		instace=this;  
		}	
void Update()
		{
		}
	public void SpellEmit( EnumSpellType En_CurentSpellType, Vector3 EmitPosVector, Vector3 SpellDirection )
	{
		
		if( SpellEmiterList!=null)
		{
			int iCurentSpellNum = (int)En_CurentSpellType;
			GameObject cur_spell = Instantiate( SpellEmiterList[iCurentSpellNum], EmitPosVector, Quaternion.identity );
		
			// Normalizing keeps the travel speed set by SpellUnit.fSpeed alone, whatever the
			// length of the direction passed in.
			Vector3 vCurSpellDirect = SpellDirection.normalized;
			cur_spell.GetComponent<SpellUnit>().SetFlyDirect( vCurSpellDirect );
		}
	}
}
