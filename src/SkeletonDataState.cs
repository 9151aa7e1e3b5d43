/*
 * Named skeleton state with an id, a default flag and animation names; new instances are named
 * "Default State".
 */
using System.Collections.Generic;

public class SkeletonDataState
{
    public int Id { get; set; }
    public string Name { get; set; }
    public bool IsDefault { get; set; }
    public List<string> Animations { get; set; }
	public static string DEFAULT_NAME = "Default State";

	public SkeletonDataState()
	{
		Name = DEFAULT_NAME;
	}
}
