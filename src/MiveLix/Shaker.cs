/*
 * Each update overwrites position and rotation with fresh random offsets scaled by Amount and
 * RotationAmount, so the entity jitters about its origin instead of drifting.
 */
using Uno.Scenes;
using Uno.Scenes.Designer;
using Uno;

namespace MiveLix
{
    [UpdateAttribute]
    public class Shaker: Entity, IUpdate
    {
        public float Amount { get; set; }

        public float RotationAmount { get; set; }

        /// <summary>
        /// The fixed seed repeats the same jitter sequence on every run.
        /// </summary>
        readonly Random _random = new Random(123123);

        public virtual void Update()
        {
            Transform.Position = ((_random.NextFloat3() * 2 - 1) * Amount);
            Transform.RotationDegrees = ((_random.NextFloat3() * 2 - 1) * 90 * RotationAmount);
        }

        public Shaker()
        {            
            Components.Add(new Transform());
        }
    }
}
