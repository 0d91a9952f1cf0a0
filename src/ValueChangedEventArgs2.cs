/*
 * Event data pairing a value with a ListEntry target; the constructor sets both, and the private
 * setters keep them fixed afterward.
 */
using System;

internal sealed class ValueChangedEventArgs2 : EventArgs
{
    private object m_value;
    private ListEntry m_target;

    public ValueChangedEventArgs2(object value, ListEntry target)
    {
        this.Value = value;
        this.Target = target;
    }

    public object Value { get => this.m_value; private set => this.m_value = value; }

    public ListEntry Target { get => this.m_target; private set => this.m_target = value; }
}
