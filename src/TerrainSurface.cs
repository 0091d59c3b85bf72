using UnityEngine;


public class TerrainSurface :MonoBehaviour{

	/// <summary>
	/// Returns each terrain texture's blend weight at worldPos, or null without an active terrain
	/// or its data. The position is scaled into alphamap cells, e.g. x 50 on a 100-wide terrain
	/// with 512 cells reads cell 256.
	/// </summary>
	public static float[] GetTextureMix (Vector3 worldPos)
	{

		Terrain terrain = Terrain.activeTerrain;
		if (terrain == null) {
			return null;
		}

		TerrainData terrainData = terrain.terrainData;
		Vector3 terrainPos = terrain.transform.position;

		if(terrainData == null)
		{
			return null;
		}

		//returns an index into the alpha? map containing the player's worldPos
		int mapX = (int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth);
		int mapZ = (int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight);

		// gets the value for each index of the alphamaps that correspond to the spot the player is standing on
		float[,,] alphaMaps = terrainData.GetAlphamaps (mapX, mapZ, 1, 1);


		// this creates our own array with the indices for the terrain textures, and assigns values to them
		// from alphamaps, depending on how much of each texture the player is standing on
		float[] alphaMix = new float[alphaMaps.GetUpperBound (2) + 1];

		for (int i = 0; i < alphaMix.Length; i++) {
			alphaMix [i] = alphaMaps [0, 0, i];
		}

		return alphaMix;
	}
	/// <summary>
	/// Index of the heaviest texture. Without terrain it returns 0, and ties keep the lower index.
	/// </summary>
	public static int GetMainTexture (Vector3 worldPos)
	{
		float[] mix = GetTextureMix (worldPos);

		float maxMix = 0;
		int maxIndex = 0;

		if (mix == null) {
			return maxIndex;
		}

		for (int i = 0; i < mix.Length; i++) {
			if (mix [i] > maxMix) {
				maxIndex = i;

				// this now becomes the index that has the most terrain texture in it
				maxMix = mix [i];
			}
		}

		return maxIndex;

	}
}
