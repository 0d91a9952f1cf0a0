using System;

sealed class ChangeEventArgs : EventArgs
{
	public ChangeEventArgs()
	{
	}

	public CharacterListView Target2()
	{
		return this.target;
	}

	internal void Target2(CharacterListView a)
	{
		this.target = a;
	}

	public object Value2()
	{
		return this.value;
	}

	internal void Value2(object a)
	{
		this.value = a;
	}

	public int OldIndex2()
	{
		return this.oldIndex;
	}

	internal void OldIndex2(int a)
	{
		this.oldIndex = a;
	}

	public int NewIndex2()
	{
		return this.newIndex;
	}

	internal void NewIndex2(int a)
	{
		this.newIndex = a;
	}

	public CharacterColumnHeader Node2()
	{
		return this.node;
	}

	internal void Node2(CharacterColumnHeader a)
	{
		this.node = a;
	}

	public ListEntry Region2()
	{
		return this.region;
	}

	internal void Region2(ListEntry a)
	{
		this.region = a;
	}

	public ChangeContext Context2()
	{
		return this.context;
	}

	internal void Context2(ChangeContext a)
	{
		this.context = a;
	}

	public string Name2()
	{
		return this.name;
	}

	internal void Name2(string a)
	{
		this.name = a;
	}

	public bool IsHandled2()
	{
		return this.isHandled;
	}

	public void IsHandled2(bool a)
	{
		this.isHandled = a;
	}

	private CharacterListView target;

	private object value;

	private CharacterColumnHeader node;

	private ListEntry region;

	private ChangeContext context;

	private string name;

	private bool isHandled;

	private int oldIndex = -1;

	private int newIndex = -1;
}
