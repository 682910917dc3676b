using UnityEngine;

namespace ParticlePlayground {
	// Forces available to the turbulence
	public enum TURBULENCETYPE { None, Simplex, Perlin };
	
	// Particle sorting
	public enum SORTINGC { 
		Scrambled,
		ScrambledLinear,
		Burst,
		Linear,
		Reversed,
		NearestNeighbor,
		NearestNeighborReversed,
		Custom 
	};
	
	// Position of the Playground. Used by the target Manipulator.
	public enum PLAYGROUNDORIGINC {
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	};
	
	// Emission mode
	public enum EMISSIONMODEC {
		Time,
		Scripted
	}
	
	// Where the particles are colored from
	public enum COLORSOURCEC {
		Source,
		LifetimeColor,
		LifetimeColors
	}
	
	// how the Playground handles the position of particles
	public enum VELOCITYBENDINGTYPEC {
		SourcePosition,
		ParticleDeltaPosition	
	};
	
	// How the source scatter space is applocated
	public enum SOURCESCATTERSPACEC {
		Local,
		Global
	}
	
	// Type of color transition
	public enum TRANSITIONTYPEC {
		Linear,
		EaseIn,
		EaseOut
	}
	
	// How the particle should be sorted in the target
	public enum TARGETSORTINGC {
		Scrambled,
		Linear,
		Reversed
	}
	
	// Type of source
	public enum SOURCEC {
		State,
		Transform,
		WorldObject,
		SkinnedWorldObject,
		Script,
		Paint,
		Projection
	};
	// Type of collisions
	public enum COLLISIONTYPEC {
		Physics3D,
		Physics2D
	}
	
	// Destination to send events to
	public enum EVENTINHERITANCEC {
		User,
		Particle,
		Source
	};

	// Destination to send events to
	public enum EVENTBROADCASTC {
		Target,
		EventListeners,
		Both
	};
	
	// The Event type
	public enum EVENTTYPEC {
		Birth,
		Death,
		Collision,
		Time
	};
	
	
	// Manipulator property type
	public enum MANIPULATORPROPERTYTYPEC {
		None,
		Color,
		Velocity,
		AdditiveVelocity,
		Size,
		Target,
		Death,
		Attractor,
		Gravitational,
		Repellent,
		LifetimeColor,
		Vortex,
		MeshTarget,
		SkinnedMeshTarget
	};
	
	// Type of property transition
	public enum MANIPULATORPROPERTYTRANSITIONC {
		None,
		Lerp,
		Linear
	}
	
	// Type of shape
	public enum MANIPULATORSHAPEC {
		Sphere,
		Box
	}
	
	// Whether to apply a property or force
	public enum MANIPULATORTYPEC {
		None,
		Attractor,
		AttractorGravitational,
		Repellent,
		Property,
		Combined,
		Vortex
	}
	
	// Which lerp to use
	public enum LERPTYPEC {
		PositionColor,
		Position,
		Color
	}
	
	// Type of individual transition
	public enum INDIVIDUALTRANSITIONTYPEC {
		Inherit,
		Linear,
		EaseIn,
		EaseOut
	}
	
	// Brush detail
	public enum BRUSHDETAILC {
		Perfect,
		High,
		Medium,
		Low
	}
	
	// Texture mode
	public enum PIXELMODEC {
		Bilinear,
		Pixel32
	}
	
	// Mesh mode
	public enum MESHMODEC {
		Uv,
		Vertex
	}
	
	// Overflow mode
	public enum OVERFLOWMODEC {
		SourceTransform,
		World,
		SourcePoint
	}
	
	// Callback for a particle event
	public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);
}
