/*
 * Drives a parallax menu: a scroll impulse held in yOff shifts layered objects sideways at
 * different rates, chosen by which band the camera's local y falls in. ParallaxObject bundles a
 * layer's transform, its x limits and optional tween components. OnEnable switches those tweens
 * off when Global.isFirstTime is false. Update runs every band that contains the camera; each band
 * moves its layers and then decays yOff. Update then clamps the camera's y to 0..7500. yOff is
 * public, and scrollableCar also reads it and clears it.
 */
using UnityEngine;

/// <summary>
/// Per-layer settings; Min and Max bound local x but are only checked before a step, so a layer can
/// end up to one step beyond them.
/// </summary>
[System.Serializable]
public class ParallaxObject {
	public GameObject obj;
	public Transform transform;
	public float Max;
	public float Min;
	public TweenPosition posScript;
	public TweenRotation rotScript;
	public TweenScale scaleScript;
}

public class scrollableMenu : MonoBehaviour {
		/// <summary>
		/// Update indexes entries 0 through 9 directly, so the array needs at least ten elements
		/// once the camera enters the matching bands; OnEnable alone accepts any length.
		/// </summary>
		public ParallaxObject[] parallaxObject;
		public GameObject playerCar;
		public UICamera cam;
		/// <summary>
		/// Signed scroll impulse: its sign picks the direction and its size the step length. It is
		/// decayed here and reset to zero by scrollableCar.
		/// </summary>
		public float yOff;
		private float xOff;
		public float tweenOffset;

		/// <summary>
		/// Skipped while Global.isFirstTime is true; otherwise every position, rotation and scale
		/// tween that is present is disabled, and null slots are ignored.
		/// </summary>
		void OnEnable(){
				if (!Global.isFirstTime){
						for (int i = 0; i < parallaxObject.Length; i++){
								if (parallaxObject[i].posScript != null){
										parallaxObject[i].posScript.enabled = false;							
								} 

								if (parallaxObject[i].rotScript != null){
										parallaxObject[i].rotScript.enabled = false;							
								}

								if (parallaxObject[i].scaleScript != null){
										parallaxObject[i].scaleScript.enabled = false;							
								} 
						}
				}
		}

		/// <summary>
		/// Bands overlap, so one frame may run several of them and decay yOff once per band. For
		/// example, camera y 5000 falls in 3700-5200, 4800-6000 and 3700-6000, so yOff decays three
		/// times.
		/// </summary>
		void Update(){
				
				if (cam.transform.localPosition.y > 0){
						if (cam.transform.localPosition.y < 2300){
								// Only one of the two branches runs per band: decay multiplies
								// yOff by a factor between 0 and 1, so a negative yOff never turns
								// positive.
								if (yOff < 0){
										// Layer 0 moves at 150 per unit of yOff per second, and
										// layers 6 and 5 move at 10 and 7, which gives the depth
										// effect. For example, yOff -1 at deltaTime 0.02 moves
										// layer 0 by -3 and layer 5 by -0.14.
										if (parallaxObject[0].transform.localPosition.x > parallaxObject[0].Min){
												parallaxObject[0].transform.localPosition = new Vector3 (parallaxObject[0].transform.localPosition.x + yOff * 150 * Time.deltaTime, parallaxObject[0].transform.localPosition.y, parallaxObject[0].transform.localPosition.z);
										}

										if (parallaxObject[5].transform.localPosition.x > parallaxObject[5].Min){
												parallaxObject[5].transform.localPosition = new Vector3 (parallaxObject[5].transform.localPosition.x + yOff * 7 * Time.deltaTime, parallaxObject[5].transform.localPosition.y, parallaxObject[5].transform.localPosition.z);
										}

										if (parallaxObject[6].transform.localPosition.x > parallaxObject[6].Min){
												parallaxObject[6].transform.localPosition = new Vector3 (parallaxObject[6].transform.localPosition.x + yOff * 10 * Time.deltaTime, parallaxObject[6].transform.localPosition.y, parallaxObject[6].transform.localPosition.z);
										}

										// Layer 7 moves against yOff, so with negative yOff it
										// heads toward its Max rather than its Min.
										if (parallaxObject[7].transform.localPosition.x < parallaxObject[7].Max){
												parallaxObject[7].transform.localPosition = new Vector3 (parallaxObject[7].transform.localPosition.x - yOff * 7 * Time.deltaTime, parallaxObject[7].transform.localPosition.y, parallaxObject[7].transform.localPosition.z);
										}

										// Each pass keeps (1 - 5 * deltaTime) of yOff. Example:
										// deltaTime 0.02 turns 10 into 9, and two overlapping
										// bands give 8.1. At deltaTime 0.2 or more yOff stops at
										// zero.
										yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
								}

								if (yOff > 0){
										if (parallaxObject[0].transform.localPosition.x < parallaxObject[0].Max){
												parallaxObject[0].transform.localPosition = new Vector3 (parallaxObject[0].transform.localPosition.x + yOff * 150 * Time.deltaTime, parallaxObject[0].transform.localPosition.y, parallaxObject[0].transform.localPosition.z);
										}

										if (parallaxObject[5].transform.localPosition.x < parallaxObject[5].Max){
												parallaxObject[5].transform.localPosition = new Vector3 (parallaxObject[5].transform.localPosition.x + yOff * 7 * Time.deltaTime, parallaxObject[5].transform.localPosition.y, parallaxObject[5].transform.localPosition.z);
										}

										if (parallaxObject[6].transform.localPosition.x < parallaxObject[6].Max){
												parallaxObject[6].transform.localPosition = new Vector3 (parallaxObject[6].transform.localPosition.x + yOff * 10 * Time.deltaTime, parallaxObject[6].transform.localPosition.y, parallaxObject[6].transform.localPosition.z);
										}

										if (parallaxObject[7].transform.localPosition.x > parallaxObject[7].Min){
												parallaxObject[7].transform.localPosition = new Vector3 (parallaxObject[7].transform.localPosition.x - yOff * 7 * Time.deltaTime, parallaxObject[7].transform.localPosition.y, parallaxObject[7].transform.localPosition.z);
										}

										yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
								}
						}
				}

			// From 2000 to 3900 only layer 1 moves, at rate 150; between 2000 and 2300 this
			// overlaps the first band, so layer 0 moves too.
			if (cam.transform.localPosition.y > 2000){
					if (cam.transform.localPosition.y < 3900){
							if (yOff < 0){
									if (parallaxObject[1].transform.localPosition.x > parallaxObject[1].Min){
										parallaxObject[1].transform.localPosition = new Vector3 (parallaxObject[1].transform.localPosition.x + yOff * 150 * Time.deltaTime, parallaxObject[1].transform.localPosition.y, parallaxObject[1].transform.localPosition.z);
									}
									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}	
							if (yOff > 0){
									if (parallaxObject[1].transform.localPosition.x < parallaxObject[1].Max){
										parallaxObject[1].transform.localPosition = new Vector3 (parallaxObject[1].transform.localPosition.x + yOff * 150 * Time.deltaTime, parallaxObject[1].transform.localPosition.y, parallaxObject[1].transform.localPosition.z);
									}
									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}
					}	
			}

			// Layers 2 and 8 follow yOff at rates 100 and 10 between 3700 and 5200.
			if (cam.transform.localPosition.y > 3700){
					if (cam.transform.localPosition.y < 5200){
							if (yOff < 0){
									if (parallaxObject[2].transform.localPosition.x > parallaxObject[2].Min){
											parallaxObject[2].transform.localPosition = new Vector3 (parallaxObject[2].transform.localPosition.x + yOff * 100 * Time.deltaTime, parallaxObject[2].transform.localPosition.y, parallaxObject[2].transform.localPosition.z);
									}

									if (parallaxObject[8].transform.localPosition.x > parallaxObject[8].Min){
											parallaxObject[8].transform.localPosition = new Vector3 (parallaxObject[8].transform.localPosition.x + yOff * 10 * Time.deltaTime, parallaxObject[8].transform.localPosition.y, parallaxObject[8].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}	
							if (yOff > 0){
									if (parallaxObject[2].transform.localPosition.x < parallaxObject[2].Max){
											parallaxObject[2].transform.localPosition = new Vector3 (parallaxObject[2].transform.localPosition.x + yOff * 100 * Time.deltaTime, parallaxObject[2].transform.localPosition.y, parallaxObject[2].transform.localPosition.z);
									}

									if (parallaxObject[8].transform.localPosition.x < parallaxObject[8].Max){
											parallaxObject[8].transform.localPosition = new Vector3 (parallaxObject[8].transform.localPosition.x + yOff * 10 * Time.deltaTime, parallaxObject[8].transform.localPosition.y, parallaxObject[8].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}
					}	
			}

			// Between 4800 and 6000, layer 3 moves against yOff at rate 100.
			if (cam.transform.localPosition.y > 4800){
					if (cam.transform.localPosition.y < 6000){
							if (yOff < 0){
									if (parallaxObject[3].transform.localPosition.x < parallaxObject[3].Max){
											parallaxObject[3].transform.localPosition = new Vector3 (parallaxObject[3].transform.localPosition.x - yOff * 100 * Time.deltaTime, parallaxObject[3].transform.localPosition.y, parallaxObject[3].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}	
							if (yOff > 0){
								if (parallaxObject[3].transform.localPosition.x > parallaxObject[3].Min){
										parallaxObject[3].transform.localPosition = new Vector3 (parallaxObject[3].transform.localPosition.x - yOff * 100 * Time.deltaTime, parallaxObject[3].transform.localPosition.y, parallaxObject[3].transform.localPosition.z);
								} else {
										// When positive yOff finds layer 3 at or left of Min, x is
										// snapped back to Min, undoing any overshoot; the negative
										// branch has no matching snap at Max.
										parallaxObject[3].transform.localPosition = new Vector3(parallaxObject[3].Min,parallaxObject[3].transform.localPosition.y,parallaxObject[3].transform.localPosition.z);
								}

								yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}
					}	
			}

			// Layer 4 follows yOff at rate 100 from 5800 to 7200.
			if (cam.transform.localPosition.y > 5800){
					if (cam.transform.localPosition.y < 7200){
							if (yOff < 0){
									if (parallaxObject[4].transform.localPosition.x > parallaxObject[4].Min){
											parallaxObject[4].transform.localPosition = new Vector3 (parallaxObject[4].transform.localPosition.x + yOff * 100 * Time.deltaTime, parallaxObject[4].transform.localPosition.y, parallaxObject[4].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}	
							if (yOff > 0){
									if (parallaxObject[4].transform.localPosition.x < parallaxObject[4].Max){
											parallaxObject[4].transform.localPosition = new Vector3 (parallaxObject[4].transform.localPosition.x + yOff * 100 * Time.deltaTime, parallaxObject[4].transform.localPosition.y, parallaxObject[4].transform.localPosition.z);
									}
									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
								}
						}	
				}

			// Layer 9 moves slowly, at rate 7, across 3700 to 6000, a range that overlaps the
			// three bands above.
			if (cam.transform.localPosition.y > 3700){
					if (cam.transform.localPosition.y < 6000){
							if (yOff < 0){
									if (parallaxObject[9].transform.localPosition.x > parallaxObject[9].Min){
											parallaxObject[9].transform.localPosition = new Vector3 (parallaxObject[9].transform.localPosition.x + yOff * 7 * Time.deltaTime, parallaxObject[9].transform.localPosition.y, parallaxObject[9].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}	
							if (yOff > 0){
									if (parallaxObject[9].transform.localPosition.x < parallaxObject[9].Max){
											parallaxObject[9].transform.localPosition = new Vector3 (parallaxObject[9].transform.localPosition.x + yOff * 7 * Time.deltaTime, parallaxObject[9].transform.localPosition.y, parallaxObject[9].transform.localPosition.z);
									}

									yOff -= yOff * Mathf.Clamp01(5 * Time.deltaTime);
							}
					}
			}

			// The camera's y is clamped after the bands, so a frame that starts outside 0..7500
			// moves no layer; the clamp only takes effect next frame.
			if (cam.transform.localPosition.y > 7500){
					cam.transform.localPosition = new Vector3 (cam.transform.localPosition.x, 7500, cam.transform.localPosition.z);
			}

			if (cam.transform.localPosition.y < 0){
					cam.transform.localPosition = new Vector3 (cam.transform.localPosition.x, 0, cam.transform.localPosition.z);
			}

		}
}
