using UnityEngine;

/// <summary>
/// The ball: sits on the bat until launched, then flies and bounces off what it hits; a ball that falls behind
/// the bat is lost.
/// </summary>
public class Ball : MonoBehaviour
{
	public BatManager m_BatManager;
	public Vector3 v_FlyDirect = Vector3.forward;
	public float fGlueShiftZ = 0.5f;
	private bool bGlue = true;

	void Start()
	{
		transform.localScale = Vector3.one * GameParameter.instace.fBallSize;
	}

	void Update()
	{
		if (bGlue) {
			transform.position = m_BatManager.transform.position + new Vector3(0, 0, fGlueShiftZ);
			return;
		}
		transform.position = transform.position + v_FlyDirect * (GameParameter.instace.fBallSpeed * Time.deltaTime);
		if (transform.position.z < GameParameter.instace.vBatGlobalPos.z - 1.0f) {
			LoseBall();
		}
	}

	public void Launch()
	{
		bGlue = false;
		v_FlyDirect = Vector3.forward;
	}

	void OnCollisionEnter(Collision collision)
	{
		// It bounces off a surface that it flies into, not off one that it leaves.
		Vector3 vNormal = collision.contacts[0].normal;
		if (Vector3.Dot(v_FlyDirect, vNormal) < 0) {
			v_FlyDirect = Vector3.Reflect(v_FlyDirect, vNormal);
		}
		BlockProcessor m_Block = collision.gameObject.GetComponent<BlockProcessor>();
		if (m_Block != null) {
			m_Block.ChangeLife(1, m_Block.en_ColliderType);
		}
	}

	void LoseBall()
	{
		Destroy(gameObject);
		GameParameter.instace.iBallCounter--;
		if (GameParameter.instace.iBallCounter > 0) {
			return;
		}
		GameParameter.instace.iLifePoint--;
		GameParameter.instace.iMegaBall = 0;
		GameParameter.instace.iUpdateHut = 1;
		if (GameParameter.instace.iLifePoint < 1) {
			EnvironManager.instace.LoseGame();
		} else {
			m_BatManager.SetNewGlueBall();
		}
	}
}
