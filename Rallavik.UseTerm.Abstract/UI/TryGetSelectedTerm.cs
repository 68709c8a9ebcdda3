/*
 * Try-pattern delegate that returns a bool and outputs the selected TermViewItem.
 */
namespace Rallavik.UseTerm.Abstract.UI
{
    public delegate bool TryGetSelectedTerm(out TermViewItem term);
}
