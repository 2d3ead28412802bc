/*
 * Applies the equipped skin texture to the body renderer and three renderers for each eye on
 * Start, reading equip status from saved skin slots 0 to 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class Change_skin : MonoBehaviour {
	public SkinnedMeshRenderer smrenderer;
	public MeshRenderer[] eyeL;
	
	public MeshRenderer[] eyeR;
	
	public List<Texture> skins = new List<Texture>();
	
	void Start()
	{
		LoadSkin();
	}
	
	public void LoadSkin()
	{
		// If several slots are equipped the last one wins; with none equipped the textures stay as
		// they were.
		for(int i =0;i <=5; i++)
		{
			if(PersistantGameData.Skins[i] == SkinStatus.equip)
			{
				smrenderer.material.mainTexture = skins[i];
				
				eyeL[0].material.mainTexture = skins[i];
				eyeL[1].material.mainTexture = skins[i];
				eyeL[2].material.mainTexture = skins[i];
				
				eyeR[0].material.mainTexture = skins[i];
				eyeR[1].material.mainTexture = skins[i];
				eyeR[2].material.mainTexture = skins[i];
				
				
			}
		}
	}
	
	
}
