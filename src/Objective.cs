/*
 * Holds one objective's type, costume, reward and quantity. The constructor registers it in the
 * static allObjectives keyed by order, replacing any entry with the same order, so a reload
 * overwrites the earlier entries. Its display text is built from the templates in ObjectiveLoader,
 * which must be loaded before any objective with a nonzero order is built.
 */
using UnityEngine;
using System.Collections.Generic;
public class Objective
{
	public enum Type{ RUN_ONE,FISH_ONE,RUN_TOTAL,FISH_TOTAL,POWERUP_ONE, REVIVER };
	public enum Costume{ ANY,CLOWN,PIRATE,KNIGHT,SKI,FLIGHT,UNDERWATER };
	public static Dictionary<int,Objective> allObjectives 	= new Dictionary<int, Objective> ();
	private Type type;
	private Costume costume;
	private int reward;
	private int quantity;
	private string text = string.Empty;
	public Objective(Type type, Costume costume, int reward, int quantity,int order){
		this.type		= type;
		this.costume	= costume;
		this.reward		= reward;
		this.quantity	= quantity;
		
		// Order 0 is the placeholder entry; its text stays empty and no template is looked up for
		// it.
		if(order != 0){
			// Takes the type's template by enum name, puts the quantity in place of [Quantity],
			// and puts the costume's name from the costumes JSON in place of [costume].
			text = ObjectiveLoader.types.ToString(type.ToString()).Replace("[Quantity]", quantity+string.Empty).Replace("[costume]", ObjectiveLoader.costumes.ToString(costume.ToString()));;
		}
		
		if(allObjectives.ContainsKey(order))
			allObjectives.Remove(order);
		
		allObjectives.Add(order,this);
	}
	
	//----shortcuts----
	public Type _Type{
		get{ 
			return type ; }
	}
	public Costume _Costume{
		get{
			return costume ;
		}
	}
	public int Reward{
		get{ 
			return reward; }
	}
	public int Quantity{
		get{ 
			return quantity; }
	}
	public override string ToString ()
	{
		return text;
	}
	
}
