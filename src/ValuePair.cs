internal sealed class ValuePair : IValuePair
{
  private object first;
  private ListEntry second;

  public ValuePair(object instance, ListEntry entry)
  {
    this.SetFirst(instance);
    this.SetSecond(entry);
  }

  public object First()
  {
    return first;
  }

  private void SetFirst(object value)
  {
    first = value;
  }

  public ListEntry Second()
  {
    return second;
  }

  private void SetSecond(ListEntry value)
  {
    second = value;
  }
}
