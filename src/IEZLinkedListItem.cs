/// <summary>
/// Doubly linked list hook: items expose settable previous and next neighbours of type T.
/// </summary>
public interface IEZLinkedListItem<T>
{
	T prev{get; set;}
	T next{get; set;}
}
