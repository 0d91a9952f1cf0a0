#region Imports

using System;

#endregion Imports

internal sealed class PredicateFilter : FilterBase {
    private Predicate<object> predicate;

    public PredicateFilter(Predicate<object> predicate) => SetPredicate(predicate);

    protected Predicate<object> GetPredicate() => predicate;

    protected void SetPredicate(Predicate<object> value) => predicate = value;

    public bool Accepts(object item) {
        if (GetPredicate() != null) return GetPredicate().Invoke(item);
        return true;
    }
}
