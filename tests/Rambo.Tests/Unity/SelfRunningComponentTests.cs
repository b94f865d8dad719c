using Rambo.Views.Behaviours;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Unity
{
    /// <summary>
    /// First-commit components that run on their own once they are in the scene, driven by frames of the stand-in's loop.
    /// </summary>
    [Collection("Engine")]
    public class SelfRunningComponentTests
    {
        public SelfRunningComponentTests()
        {
            EngineLoop.Clear();
        }

        [Fact]
        public void LevitationBobsBetweenItsMarginAndAmplitudeAndRestoresTheHeightWhenDestroyed()
        {
            var boat = new GameObject("Boat");
            boat.transform.localPosition = new Vector3(0f, 5f, 0f);
            boat.AddComponent<Levitation>();

            EngineLoop.RunFrame();
            float lowest = boat.transform.localPosition.y;
            // Half of the 1.2 s period later it is at its top.
            EngineLoop.RunFrames(Mathf.RoundToInt(0.6f / EngineLoop.FrameLength));
            float highest = boat.transform.localPosition.y;
            Object.Destroy(boat);
            EngineLoop.RunFrame();

            Assert.Equal(0.1f, lowest, 3);
            Assert.Equal(0.3f, highest, 3);
            Assert.Equal(5f, boat.transform.localPosition.y);
        }

        [Fact]
        public void MeshParticlesAnimatorRaisesTheSpawnValueThenFadesOutAndReportsDone()
        {
            var effect = new GameObject("Sparks");
            var meshRenderer = effect.AddComponent<MeshRenderer>();
            meshRenderer.sharedMaterial = new Material((Shader)null);
            meshRenderer.sharedMaterial.SetFloat("_ParticleSpawn", 0f);
            var animator = effect.AddComponent<MeshParticlesAnimator>();
            bool done = false;
            animator.OnDone += () => done = true;

            animator.BeginAnimation();
            // Half of the 1 s fade-in.
            EngineLoop.RunFrames(Mathf.RoundToInt(0.5f / EngineLoop.FrameLength));
            float rising = meshRenderer.material.GetFloat("_ParticleSpawn");
            // Past the 1 s of emitting and the 1 s fade-out.
            EngineLoop.RunFrames(Mathf.RoundToInt(2f / EngineLoop.FrameLength));

            Assert.InRange(rising, 0.4f, 0.6f);
            Assert.Equal(0f, meshRenderer.material.GetFloat("_ParticleSpawn"));
            Assert.False(meshRenderer.enabled);
            Assert.True(done);
        }
    }
}
