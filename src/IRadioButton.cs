/// <summary>
/// Minimal radio button contract: a settable on/off value and a settable name.
/// </summary>
public interface IRadioButton
{
	bool Value { get; set; }
	string name { get; set; }
}
