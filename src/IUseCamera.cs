using UnityEngine;

/// <summary>
/// Objects that render through a chosen camera.
/// </summary>
public interface IUseCamera
{
	#region propertues
	
	Camera RenderCamera { get; set; }
	
	#endregion
	
	// sets camera to Camera.main
	void SetCamera();
	// sets the camera to supplied camera
	void SetCamera( Camera c );
}
