/*
 * Slides the player car sideways on a scrolling menu, driven by the yOff value of a scrollableMenu
 * and by the vertical band the menu camera sits in. Each frame, Update checks the camera's local y
 * against fixed bands. In most bands a nonzero yOff moves the car one step along x within limits,
 * and then yOff is set back to zero, so each impulse is spent in one frame. Some bands mirror the
 * direction and one only clears yOff. The gaps between bands leave both the car and yOff
 * untouched. This class and scrollableMenu both read yOff each frame, so which Update runs first
 * changes what the menu sees.
 */
using UnityEngine;

public class scrollableCar : MonoBehaviour {

		public Transform[] Waypoints;
		/// <summary>
		/// Its public yOff is read here and reset to zero by each band below that handles it.
		/// </summary>
		public scrollableMenu scrollMenuScript;
		public UICamera cam;
		private Transform prevPos;
		private Transform nextPos;
		private float distance;

		void Start(){

		}

		void Update(){

			// Band from 0 to 1000, both ends excluded: the car follows the sign of yOff, moving
			// left down to -430 and right up to 314.
			if (cam.transform.localPosition.y > 0 ){
					if (cam.transform.localPosition.y < 1000){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x > -430){
											// The step is yOff * 100 * deltaTime, so yOff -2 at
											// deltaTime 0.02 moves x by -4; the limit is tested
											// before the step, so x can pass -430 by up to one
											// step.
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									// Cleared even when the car is already at its limit, so the
									// impulse is not carried into later frames.
									scrollMenuScript.yOff = 0;
							}

							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x < 314){		
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}
			}

			// Between 1000 and 1800 the car stays put and yOff is only discarded.
			if (cam.transform.localPosition.y > 1000){
					if (cam.transform.localPosition.y < 1800){
							if (scrollMenuScript.yOff < 0){
									scrollMenuScript.yOff = 0;
							}

							if (scrollMenuScript.yOff > 0){
									scrollMenuScript.yOff = 0;
							}
					}
			}

			if (cam.transform.localPosition.y > 2000){
					if (cam.transform.localPosition.y < 2500){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x > -430){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}	
							
							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x < 314){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}	
			}

			// In this band and the 5000 to 6200 band the mapping is mirrored: negative yOff moves
			// the car right and positive yOff moves it left, with the same -430 and 314 limits.
			if (cam.transform.localPosition.y > 2500){
					if (cam.transform.localPosition.y < 3600){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x < 314){					
											transform.localPosition = new Vector3 (transform.localPosition.x + -scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}

							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x > -430){
											transform.localPosition = new Vector3 (transform.localPosition.x - scrollMenuScript.yOff * 100  * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}
			}

			// Same as the first band except the left limit is -270; the 6200 to 7500 band uses
			// that limit too.
			if (cam.transform.localPosition.y > 3800){
					if (cam.transform.localPosition.y < 5000){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x > -270){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}	
							
							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x < 314){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}	
			}

			if (cam.transform.localPosition.y > 5000){
					if (cam.transform.localPosition.y < 6200){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x < 314){					
											transform.localPosition = new Vector3 (transform.localPosition.x + -scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}

							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x > -430){
											transform.localPosition = new Vector3 (transform.localPosition.x - scrollMenuScript.yOff * 100  * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}
			}

			if (cam.transform.localPosition.y > 6200){
					if (cam.transform.localPosition.y < 7500){
							if (scrollMenuScript.yOff < 0){
									if (transform.localPosition.x > -270){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}	
							
							if (scrollMenuScript.yOff > 0){
									if (transform.localPosition.x < 314){
											transform.localPosition = new Vector3 (transform.localPosition.x + scrollMenuScript.yOff * 100 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
									}
									scrollMenuScript.yOff = 0;
							}
					}	
			}

		}
}
