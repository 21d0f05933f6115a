/*
 * Holds an item's id, display name, image name and lock flag; the three virtual getters return an
 * empty string unless a subclass overrides them.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {	
	public	string	id;
	public	string	name;	
	public	string	imageName;	
	public	bool	isLocked;
	
	public BaseItem()
	{
	}

	public BaseItem(string id,string name,string imageName,bool isLocked)
	{
		this.id=id;
		this.name=name;
		this.imageName=imageName;
		this.isLocked=isLocked;
	}
	
	public virtual string getAtlasName()
	{
		return string.Empty;
	}

	public virtual string getGridImageName()
	{
		return string.Empty;
	}

	public virtual string getInGameImageName()
	{
		return string.Empty;
	}

	
}
