using UnityEngine;

/// <summary>
/// An item of a catalogue, and the component on each grid slot that shows its lock.
/// </summary>
public class LockUnlockItems : BaseItem
{
	// The slot's lock image, shown while the item is locked.
	public GameObject lockIcon;

	public LockUnlockItems()
	{
	}

	public LockUnlockItems(string id, string name, string imageName, bool isLocked) : base(id, name, imageName, isLocked)
	{
	}

	/// <summary>
	/// Copies this item onto the grid slot's component.
	/// </summary>
	public void makeClone(ref LockUnlockItems item)
	{
		item.id = id;
		item.name = name;
		item.imageName = imageName;
		item.isLocked = isLocked;
	}

	public void applyUIChanges()
	{
		if (lockIcon != null)
			lockIcon.SetActive(isLocked);
	}
}
