/*
 * Loads the objective definitions in Awake, preferring saved "objectives" data and falling back to
 * the Objectives text asset. It stores the types and costumes templates first, because each
 * Objective constructor reads them. Type and costume names are parsed case-insensitively, and a
 * name that matches no enum member makes Enum.Parse throw.
 */
using UnityEngine;
using OnePF;

public class ObjectiveLoader : MonoBehaviour {
	public static JSON types,costumes=null;
	public static bool FinishLoad;	
	void Awake(){
		Load();
	}
	public static void Load()
	{
		JSON data= Serializer.Load<JSON>("objectives");
		if(data==null)
		{
			TextAsset file   = Resources.Load("Objectives") as TextAsset;
			data  = new JSON(file.text);
		}
	
		types 	= data.ToJSON("types");
		costumes= data.ToJSON("costumes");
		
		JSON[] all = data.ToArray<JSON>("objectives");
		
		
		foreach(JSON item in all)
			new Objective((Objective.Type)System.Enum.Parse(typeof(Objective.Type),item.ToString("type"),true),
			              (Objective.Costume)System.Enum.Parse(typeof(Objective.Costume),item.ToString("costume"),true),
			              item.ToInt("reward"),
			              item.ToInt("quantity"),
			              item.ToInt("order"));
		//add empty objective to hide GUI
		new Objective(Objective.Type.FISH_ONE,Objective.Costume.ANY,0,0,0);
		// FinishLoad is set here only when AdsManager.StartLoadJSON is false; otherwise this
		// method leaves it unchanged.
		if (!AdsManager.StartLoadJSON)
			FinishLoad = true;
	}
}
