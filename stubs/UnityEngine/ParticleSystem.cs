// Stand-in for Unity's ParticleSystem: nothing is drawn; emitted particles live startLifetime
// seconds, which is what IsAlive tells.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public float startLifetime { get; set; } = 1f;
        private float aliveUntil = -1f;

        public bool IsAlive()
        {
            return Time.time < aliveUntil;
        }

        public void Clear()
        {
            aliveUntil = -1f;
        }

        public void Emit(int count)
        {
            if (count > 0)
            {
                aliveUntil = Time.time + startLifetime;
            }
        }
    }
}
