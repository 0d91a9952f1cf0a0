/*
 * Carries the details of one change in a CharacterListView to its event handlers. Every field
 * except isHandled has a public getter and an internal setter, so only code in the same assembly
 * fills the event in, while handlers just read it.
 */
using System;

sealed class ChangeEventArgs : EventArgs
{
	public ChangeEventArgs()
	{
	}

	public CharacterListView Target()
	{
		return this.target;
	}

	internal void Target(CharacterListView a)
	{
		this.target = a;
	}

	public object Value()
	{
		return this.value;
	}

	internal void Value(object a)
	{
		this.value = a;
	}

	public int OldIndex()
	{
		return this.oldIndex;
	}

	internal void OldIndex(int a)
	{
		this.oldIndex = a;
	}

	public int NewIndex()
	{
		return this.newIndex;
	}

	internal void NewIndex(int a)
	{
		this.newIndex = a;
	}

	public CharacterColumnHeader Column()
	{
		return this.column;
	}

	internal void Column(CharacterColumnHeader a)
	{
		this.column = a;
	}

	public ListEntry Item()
	{
		return this.item;
	}

	internal void Item(ListEntry a)
	{
		this.item = a;
	}

	public ChangeContext Context()
	{
		return this.context;
	}

	internal void Context(ChangeContext a)
	{
		this.context = a;
	}

	public string Name()
	{
		return this.name;
	}

	internal void Name(string a)
	{
		this.name = a;
	}

	public bool IsHandled()
	{
		return this.isHandled;
	}

	/// <summary>
	/// This is the one public setter, so a handler can mark the change as dealt with for the raiser
	/// to check through IsHandled().
	/// </summary>
	public void IsHandled(bool a)
	{
		this.isHandled = a;
	}

	private CharacterListView target;

	private object value;

	private CharacterColumnHeader column;

	private ListEntry item;

	private ChangeContext context;

	private string name;

	private bool isHandled;

	/// <summary>
	/// Both indices start at -1, so an index that was never set reads as -1 rather than 0.
	/// </summary>
	private int oldIndex = -1;

	private int newIndex = -1;
}
