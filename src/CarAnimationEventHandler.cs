/*
 * Handlers named for animation events on a car's Animator. They play the car's particle systems
 * and its AudioSource, and one stops the animator and schedules a follow-up call by name.
 */
using UnityEngine;

public class CarAnimationEventHandler : MonoBehaviour
{
  public Transform vetShell;

  public ParticleSystem particleSystem, particleSystem2;

  public Animator animator;

  /// <summary>
  /// The animator is disabled first, and PlayShellDropingAnimation is invoked by name 1 s later.
  /// </summary>
  public void OnVetCarShellDropAnimationFinish()
  {
    animator.enabled = false;
    Invoke("PlayShellDropingAnimation", 1f);
  }

  public void PlayVetCarFireSound()
  {
    GetComponent<AudioSource>().Play();
  }

  public void PlayVetCarFireParticle()
  {
    particleSystem.Play();
  }

  public void PlayWashingMachineBubble()
  {
    particleSystem.Play();
  }

  public void PlayWashingMachineHeckupSound()
  {
    GetComponent<AudioSource>().Play();
  }

  public void PlayATMMachineCarParticles()
  {
    particleSystem.Play();
    particleSystem2.Play();
    GetComponent<AudioSource>().Play();
  }
}
