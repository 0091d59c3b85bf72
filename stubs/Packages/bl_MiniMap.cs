// Stand-in for the UGUI MiniMap package (bl_MiniMap): no map is drawn; the minimap object just follows its
// target over the ground (target's x and z, its own height).
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;

	void Update()
	{
		if (m_Target)
		{
			Vector3 p = m_Target.transform.position;
			transform.position = new Vector3(p.x, transform.position.y, p.z);
		}
	}
}
