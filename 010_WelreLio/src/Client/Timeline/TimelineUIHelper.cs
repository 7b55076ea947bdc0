/*
 * Timeline callbacks: poke and inspect carry position, time span, optional event id and timescale
 * flag; EventMoved gives new times.
 */
using System;

namespace WelreLio.Client.Timeline
{
	public interface TimelineUiHelper
	{
		void PokeTimeline(float x, float y, DateTime startTime, DateTime? endTime, bool isInsideTimescale, Guid? eventId);
		void InspectTimeline(float x, float y, DateTime startTime, DateTime? endTime, bool isInsideTimescale, Guid? eventId);
		void EventMoved(Guid eventId, DateTime newStartTime, DateTime newEndTime);
	}
}
