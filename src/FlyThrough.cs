/*
 * Each frame, mouse movement turns the object, and the vertical and horizontal input axes move it
 * along its own forward and right directions.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FlyThrough : MonoBehaviour
{
	public float lookSpeed = 15.0f;
	public float moveSpeed = 15.0f;

	public float rotationX = 0.0f;
	public float rotationY = 0.0f;
	
	public virtual void Update()
	{
		rotationX += Input.GetAxis("Mouse X") * lookSpeed;
		rotationY += Input.GetAxis("Mouse Y") * lookSpeed;
		// Pitch stays within 90 degrees up or down, so the view cannot flip over.
		rotationY = Mathf.Clamp (rotationY, -90, 90);
		
		transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		// Yaw is applied first, so pitch tilts around the current heading.
		transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
		
		transform.position += transform.forward * moveSpeed * Time.deltaTime * Input.GetAxis("Vertical");
		transform.position += transform.right * moveSpeed * Time.deltaTime * Input.GetAxis("Horizontal");
	
	}
}
