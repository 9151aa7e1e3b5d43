/// <summary>
/// Input callback that takes the pointer record by reference, so handlers can alter it.
/// </summary>
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
