// Stand-in for Particle Playground's PlaygroundEventParticle: the particle an OnPlaygroundParticle event hands over.
namespace ParticlePlayground
{
	public class PlaygroundEventParticle { }
}
