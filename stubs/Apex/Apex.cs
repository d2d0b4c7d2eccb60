// Stand-in for Apex Path: a message bus, and units that walk straight to their target at their SpeedComponent's maximumSpeed (no grid, no path finding).
using System;
using System.Collections.Generic;
using UnityEngine;
using Apex.Messages;
using Apex.Services;

namespace Apex
{
	public static class ComponentExtensions
	{
		// The first component on the same object that is a T, else null.
		public static T As<T>(this Component c) where T : class
		{
			foreach (Component k in c.GetComponents<Component>())
				if (k is T t) return t;
			return null;
		}
	}
}

namespace Apex.Messages
{
	public interface IHandleMessage<T>
	{
		void Handle(T message);
	}

	public class UnitNavigationEventMessage
	{
		public enum Event { DestinationReached, StoppedNoRouteExists, StoppedDestinationBlocked, StoppedRequestDecayed, Stuck, StoppedUnitOutsideGrid }

		public GameObject entity;
		public Event eventCode;
	}
}

namespace Apex.Services
{
	public class MessageBus
	{
		readonly Dictionary<Type, List<object>> handlers = new Dictionary<Type, List<object>>();

		List<object> Of<T>()
		{
			List<object> l;
			if (!handlers.TryGetValue(typeof(T), out l)) handlers[typeof(T)] = l = new List<object>();
			return l;
		}

		public void Subscribe<T>(IHandleMessage<T> handler)
		{
			if (!Of<T>().Contains(handler)) Of<T>().Add(handler);
		}

		public void Unsubscribe<T>(IHandleMessage<T> handler) { Of<T>().Remove(handler); }

		// A handler may unsubscribe while it handles.
		public void Post<T>(T message)
		{
			foreach (IHandleMessage<T> h in Of<T>().ToArray()) h.Handle(message);
		}
	}

	public static class GameServices
	{
		public static readonly MessageBus messageBus = new MessageBus();
	}
}

namespace Apex.Steering
{
	public interface IIterable<T>
	{
		int count { get; }
		T this[int index] { get; }
	}

	public interface IMovable
	{
		void MoveTo(Vector3 position, bool append = false);
		IIterable<Vector3> currentWaypoints { get; }
	}

	public class SpeedComponent : MonoBehaviour
	{
		public float maximumSpeed, maximumAngularSpeed, maxAcceleration, maxDeceleration, maxAngularAcceleration;
	}

	public class SteerableUnitComponent : MonoBehaviour, IMovable
	{
		// Generic, so a copied unit gets its own list.
		class Waypoints<T> : List<T>, IIterable<T>
		{
			public int count { get { return Count; } }
		}

		readonly Waypoints<Vector3> waypoints = new Waypoints<Vector3>();

		public IIterable<Vector3> currentWaypoints { get { return waypoints; } }

		public void MoveTo(Vector3 position, bool append = false)
		{
			if (!append) waypoints.Clear();
			waypoints.Add(position);
		}

		// World positions, in order; after the last one the unit stops and says so on the bus.
		void Update()
		{
			if (waypoints.Count == 0) return;
			transform.position = Vector3.MoveTowards(transform.position, waypoints[0], GetComponent<SpeedComponent>().maximumSpeed * Time.deltaTime);
			if (Vector3.Distance(transform.position, waypoints[0]) > 0.001f) return;
			waypoints.RemoveAt(0);
			if (waypoints.Count == 0)
				GameServices.messageBus.Post(new UnitNavigationEventMessage { entity = gameObject, eventCode = UnitNavigationEventMessage.Event.DestinationReached });
		}
	}
}
