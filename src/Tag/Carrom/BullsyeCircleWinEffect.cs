using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Pools copies of outerRings under this object; each hit borrows an inactive copy, plays it
    /// with the shared flash sprite, then deactivates it to return it.
    /// </summary>
    public class BullsyeCircleWinEffect : MonoBehaviour
    {
        public ParticleSystem                  outerRings;                                       // The particle system that creates the outer rings effect when a bulls-eye is achieved.
        public SpriteRenderer                  flashSprite;                                      // A sprite that is flashed when a bulls-eye is achieved.
        public Gradient                        flash;                                            // A gradient that controls the color of the flashing sprite.
        public AnimationCurve                  flashCurve;                                       // Curve controlling flashing of sprite.
        public float                           flashSpeed;                                       // The speed at which the flashing sprite colour and transparency change.

	    [Header("Pool Settings")]
	    public int                             numberOfParticleSystemToGenerateInPool;           // how many particle system we need to pool at start
	    public List<ParticleSystem>            generatedParticleSystems = new List<ParticleSystem>();

        Color                                  tempColor;
        
	    /// <summary>
	    /// Runs on every enable and the list is never cleared, so each enable adds another
	    /// numberOfParticleSystemToGenerateInPool copies.
	    /// </summary>
	    void OnEnable()
	    {
		    // spawn particle object at start
		    InitParticleSystemPool();
	    }

	    public void PlayEffect(Vector3 coinPosition)
	    {
		    ParticleSystem systemToPlay = GetInactiveParticleSystem();

		    systemToPlay.gameObject.SetActive(true);

		    systemToPlay.transform.position = coinPosition;
		    
		    StartCoroutine(FlashAnimation(systemToPlay));
	    }
        
	    /// <summary>
	    /// A copy is free only while inactive; when all are busy the pool grows by one, so a
	    /// request is never refused.
	    /// </summary>
	    ParticleSystem GetInactiveParticleSystem()
	    {
		    foreach (var system in generatedParticleSystems)
		    {
			    if (!system.gameObject.activeSelf)
				    return system;
		    }

		    ParticleSystem generatedSystem = GenerateAndReturnParticleSystem();
		    generatedParticleSystems.Add(generatedSystem);
		    return generatedSystem;
	    }
        
	    void InitParticleSystemPool()
	    {
		    for (int i = 0; i < numberOfParticleSystemToGenerateInPool; i++)
		    {
			    ParticleSystem generatedSystem = GenerateAndReturnParticleSystem();
			    generatedParticleSystems.Add(generatedSystem);
		    }
	    }

	    ParticleSystem GenerateAndReturnParticleSystem()
	    {
		    ParticleSystem system = Instantiate(outerRings, transform);
		    system.gameObject.SetActive(false);
		    return system;
	    }

	    /// <summary>
	    /// i rises by flashSpeed per scaled second, so the flash lasts about 1/flashSpeed seconds
	    /// (2 gives 0.5 s) and stalls while timeScale is 0.
	    /// </summary>
	    IEnumerator FlashAnimation(ParticleSystem systemToPlay)
	    {
		    // Start at the beginning of the gradient color.
		    float i = 0;

		    // How fast to change the gradient color over time.
		    float rate = flashSpeed;

		    // The outer rings are created in sync with the flashing.
		    systemToPlay.Play();

		    // While going through the gradient color change, ...
		    while (i < 1)
		    {
			    // ... modify our position through the gradient color change over time.
			    i += rate * Time.deltaTime;

			    // Calculate the color based on this position as the value to be read through the gradient color change.
			    flashSprite.color = flash.Evaluate(flashCurve.Evaluate(i));

			    // Wait until the next frame.
			    yield return 0;
		    }

		    // Returns the copy to the pool when the flash ends, whether or not its particles have
		    // finished.
		    systemToPlay.gameObject.SetActive(false);
	    }
    }
}
