/*
 * Moves the camera in each LateUpdate, after the ball has moved, in one of two modes chosen by
 * BallController.takeOff. Without takeOff it follows the ball from behind. While the ball rises
 * above the start height, it eases the height offset down and tilts the camera up, then eases both
 * back once the ball descends. With takeOff it frames the plane, carries the spinning ball just
 * under it, and sets the static dropBall when the camera has closed on the plane.
 */
using UnityEngine;

public class CamController : MonoBehaviour {

	public GameObject ball;
	public GameObject plane;
	public static bool dropBall = false;
	private Vector3 offset;
	private bool moveCamera;
	private bool saveMeStarted;
	private float xPos;
	private float ballPrevYPos = 5.6f;
	private float camHeight;
	private float camZ;
	private float gradualCamYFactor;
	private bool isBallMovingDown;
	private float yCamAngle;
	private float xCamAngle;

	void Start () {
		camHeight = this.transform.position.y;
		// Stored negated, so ball.z - camZ keeps the camera's starting z offset from the ball.
		camZ = -1*this.transform.position.z;
		xCamAngle = this.transform.eulerAngles.x;
	}

	void LateUpdate () {
		
		if(BallController.isPaused){
			return;
		}

		yCamAngle = 0;

		float zCamFactor = camZ;

		if (!BallController.takeOff) {
						if (saveMeStarted) {
							this.transform.eulerAngles = new Vector3 (13.5f, yCamAngle, 0);
						}
						saveMeStarted = false;
						if (!isBallMovingDown && (camHeight) < ball.transform.position.y) {
								if (ballPrevYPos > ball.transform.position.y) {
										isBallMovingDown = true;
								}
								ballPrevYPos = ball.transform.position.y;
								gradualCamYFactor +=  0.04f;
								this.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.x - 0.02f, yCamAngle, 0);
								// With gradualCamYFactor at 0, the camera sits camHeight - 5.6
								// above the ball, so a ball at 5.6 leaves the camera at its start
								// height. Each rising frame lowers that offset by a further 0.04.
								this.transform.position = new Vector3 (xPos, ball.transform.position.y + (camHeight - 5.6f - gradualCamYFactor), ball.transform.position.z - zCamFactor); 
						} else if (this.transform.position.y < 5) {
						} else {
								// Keeps tilting back by 0.02 and restoring the offset until the
								// tilt reaches 13.5 and the ball is less than camHeight - 4.6
								// above the camera.
								if (this.transform.eulerAngles.x < 13.5f || (ball.transform.position.y - this.transform.position.y) >= camHeight - 4.6f) {
										gradualCamYFactor -= 0.04f;
										this.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.x + 0.02f, yCamAngle, 0);
								} else {
										gradualCamYFactor = 0;
										isBallMovingDown = false;
										this.transform.eulerAngles = new Vector3 (13.5f, yCamAngle, 0);
								}
								
								this.transform.position = new Vector3 (xPos, ball.transform.position.y + (camHeight - 5.6f - gradualCamYFactor), ball.transform.position.z - zCamFactor);
				}
				
		} else {
					float zFactor = 22;
					float yFactor = 4;
					if(this.transform.position.y-plane.transform.position.y > yFactor){
						saveMeStarted = true;
						this.transform.position = new Vector3(0, 0, plane.transform.position.z-zFactor);
					}else if(plane.transform.position.y < 28){
						this.transform.position = new Vector3(0, plane.transform.position.y + yFactor, plane.transform.position.z-zFactor);
					}else if(this.transform.position.y-plane.transform.position.y > 1){
						this.transform.position = new Vector3(0, this.transform.position.y + 0.01f, plane.transform.position.z-zFactor);
					}else{
						// Static and never cleared in this class, so it stays true once set.
						dropBall = true;
					}

					//Adjust the camera
					this.transform.LookAt (plane.transform);
					ball.transform.position = new Vector3 (0, plane.transform.position.y - 0.4f, plane.transform.position.z);
					ball.transform.Rotate (20 * Vector3.right * Time.deltaTime);
				}
			}	
}
