/*
 * Tests that sensor rules, event specifications, schedules, response definitions and several
 * settings and message types survive being written to XML and read back. Most checks go through
 * RoundTrip, which writes a rule, reads it into a fresh SensorRule and writes that copy again, so
 * a test can compare both the objects and the two strings. Schedule cases check which times fall
 * inside a window, including one that runs past midnight. The last test also requires truncated
 * XML to surface as an InvalidOperationException.
 */
using System;
using System.Collections;
using System.Drawing;
using SensorInfrastructure;
using Shared;
using SystemInfrastructure;
using SystemInfrastructure.Util;
using Xunit;

namespace SystemInfrastructure.Tests
{
	public class SettingsAndRulesTests
	{
		/// <summary>
		/// The first string is the original's XML and the second is the XML of the copy read from
		/// it, so equal strings mean reading kept everything the writer emits, a check that does
		/// not depend on how Equals is defined.
		/// </summary>
		static SensorRule RoundTrip(SensorRule rule, out string first, out string second)
		{
			first = rule.WriteXMLString();
			SensorRule back = new SensorRule();
			back.ReadXMLString(first);
			second = back.WriteXMLString();
			return back;
		}

		[Fact]
		public void TripwireRuleIsSavedAndReadBack()
		{
			SensorRule rule = new SensorRule
			{
				Id = Guid.NewGuid(),
				Name = "gate",
				Event = DefaultEventSpecifications.GetTripwireEventSpec(new PointF(1, 2), new PointF(30, 2), LineCrossDirection.RIGHT_TO_LEFT),
				Response = new ResponseDefinition(),
				Schedule = new Schedule(new TimeSpan(8, 0, 0), new TimeSpan(17, 0, 0), DayOfWeek.Monday),
				UserAgent = "console",
				UserAgentAttributes = new[] { new SensorRule.RuleAgentAttribute("k", "v") },
			};
			string first, second;
			SensorRule back = RoundTrip(rule, out first, out second);

			// The cast expects a tripwire event's Action to be a CrossActionSpecification, so any
			// other action type fails the test with an InvalidCastException rather than an
			// assertion.
			TripwireSpecification wire = ((CrossActionSpecification)back.Event.Action).Tripwire;
			Assert.Equal(new DirectedLineF(new PointF(1, 2), new PointF(30, 2)), wire.Line);
			Assert.Equal(LineCrossDirection.RIGHT_TO_LEFT, wire.Direction);
			Assert.Equal(rule.Event, back.Event);
			Assert.Equal("console", back.UserAgent);
			Assert.Equal("v", back.UserAgentAttributes[0].Value);
			// 09:00 on a Monday falls inside the Monday 08:00 to 17:00 schedule set above.
			Assert.True(back.Schedule.Contains(new DateTime(2024, 1, 1, 9, 0, 0)));
			Assert.Equal(first, second);
			// An event without an effect is unequal to one with an effect, not an error.
			back.Event.Effect = null;
			Assert.False(rule.Event.Equals(back.Event));
		}

		[Fact]
		public void EverySpecificationKindSurvivesXml()
		{
			PointF[] square = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10), new PointF(0, 10) };
			// The ground-plane and image-plane factories take an ArrayList, so the square's
			// corners are wrapped in one.
			ArrayList points = new ArrayList(square);
			ArrayList labels = new ArrayList { TargetClassificationLabel.HUMAN, TargetClassificationLabel.VEHICLE };
			// This tripwire is also nested inside both combinators below, so it is round-tripped
			// on its own and as a child of another event.
			EventSpecification tripwire = DefaultEventSpecifications.GetTripwireClassificationEventSpec(new PointF(0, 0), new PointF(5, 5), LineCrossDirection.ANY_DIRECTION, labels);

			ArrayList specs = new ArrayList
			{
				tripwire,
				DefaultEventSpecifications.GetGroundPlaneAreaOfInterestClassificationEventSpec(points, labels),
				DefaultEventSpecifications.GetImagePlaneAreaOfInterestEventSpec(points),
				DefaultEventSpecifications.GetAllClassificationEventSpec(FirstOnly.FIRE_ON_FIRST_OCCURENCE_ONLY),
			};
			EventSpecification ev = new EventSpecification("stationary", new EventID(Guid.NewGuid()));
			ev.TargetSpecs.Add(new StationaryClassificationTargetSpecification(TimeSpan.FromSeconds(30), StationaryTargetLabel.INSERTED));
			ev.TargetSpecs.Add(new ColorTargetSpecification(new[] { new ColorSpecification(200, 0, 0, 20) }, new[] { new ColorSpecification(128, 128, 128, 10) }));
			ev.Effect = new GrossChangeEffectSpecification(GrossChangeEventType.LIGHTS_OFF);
			// 22:00 to 06:00 is a window that wraps past midnight.
			ev.TemporalSpec = new TimeOfInterestSpecification(new Schedule(new TimeSpan(22, 0, 0), new TimeSpan(6, 0, 0), DayOfWeek.Saturday));
			specs.Add(ev);
			ev = new EventSpecification("approach", new EventID(Guid.NewGuid()));
			ev.Action = new ApproachVirtualObjectActionSpecification(new NormalSpeedSpecification(true, false), 2.5);
			ev.Combinator = new WithinTimespanOfCombinatorSpecification(TimeSpan.FromMinutes(2), tripwire);
			specs.Add(ev);
			ev = new EventSpecification("passback", new EventID(Guid.NewGuid()));
			ev.Action = new PassbackWithBasketActionSpecification();
			ev.Combinator = new AfterCombinatorSpecification(TimeSpan.FromSeconds(5), tripwire);
			specs.Add(ev);

			// Each specification goes into an otherwise default rule, so a failing round trip
			// points at the specification named in the message.
			foreach (EventSpecification spec in specs)
			{
				string first, second;
				SensorRule back = RoundTrip(new SensorRule { Event = spec }, out first, out second);
				Assert.True(first == second, spec.Name + " changed on its way through XML");
				Assert.Equal(spec, back.Event);
			}
			// Index 4 is the "stationary" event, after the tripwire and the three factory
			// specifications, and TargetSpecs[1] is the colour specification added second.
			ColorTargetSpecification color = (ColorTargetSpecification)((EventSpecification)specs[4]).TargetSpecs[1];
			Assert.Contains("<Red>200</Red>", new SensorRule { Event = (EventSpecification)specs[4] }.WriteXMLString());
			// The constructor received two one-element arrays, yet ColorSpecs is expected to hold
			// a single entry.
			Assert.Single(color.ColorSpecs);
		}

		/// <summary>
		/// The 17:00 case shows that the end hour is excluded; in the 22 to 6 cases, 23:30 on
		/// Monday falls inside the window and noon does not.
		/// </summary>
		[Theory]
		[InlineData("2024-01-01T09:00:00", 8, 17, true)]   // Monday, inside
		[InlineData("2024-01-01T17:00:00", 8, 17, false)]  // end is not included
		[InlineData("2024-01-02T09:00:00", 8, 17, false)]  // Tuesday is not listed
		[InlineData("2024-01-01T23:30:00", 22, 6, true)]   // window across midnight
		[InlineData("2024-01-01T12:00:00", 22, 6, false)]
		public void ScheduleContainsItsDaysAndHours(string time, int start, int end, bool expected)
		{
			Schedule schedule = new Schedule(new TimeSpan(start, 0, 0), new TimeSpan(end, 0, 0), DayOfWeek.Monday);
			Assert.Equal(expected, new TimeOfInterestSpecification(schedule).Contains(DateTime.Parse(time)));
			// A default Schedule is expected to contain every time the cases use, whatever the day
			// or hour.
			Assert.True(new Schedule().Contains(DateTime.Parse(time)));
		}

		[Fact]
		public void ResponseDefinitionKeepsEveryKindThroughXml()
		{
			ResponseDefinition def = new ResponseDefinition { Name = "all" };
			object[] kinds =
			{
				new ResponseSpecificationSMS(), new ResponseSpecificationRS232(), new ResponseSpecificationAlert(),
				new ResponseSpecificationCheckList(), new ResponseSpecificationEMail(), new ResponseSpecificationInstantMessage(),
				new ResponseSpecificationLaunchApplication(), new ResponseSpecificationLog(), new ResponseSpecificationNoAction(),
				new ResponseSpecificationPage(), new ResponseSpecificationSignalRemote(), new ResponseSpecificationRelay(),
				new ResponseSpecificationSearchForEvent(), new ResponseSpecificationPropagate(), new ResponseSpecificationSendFile(),
				new ResponseSpecificationPtzLeader(), new ResponseSpecificationScenarioEvent(),
			};
			// Seventeen kinds are added and the first is then removed, which gives the 16 types
			// checked below.
			foreach (object kind in kinds)
				def.AddResponseSpecification(kind);
			def.RemoveResponseSpecification(kinds[0]);

			string first, second;
			SensorRule back = RoundTrip(new SensorRule { Event = new EventSpecification(), Response = def }, out first, out second);
			// xUnit compares the two arrays element by element, so the order of the types must
			// also survive the round trip.
			Assert.Equal(def.ResponseTypes, back.Response.ResponseTypes);
			Assert.Equal(16, back.Response.ResponseTypes.Length);
			Assert.Equal(first, second);
		}

		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			ResponseData data = new ResponseData { Message = "alarm", RuleName = "gate" };
			data.AdditionalProperties.Add("zone", "north");
			data.SnapShots.Add(new SnapShot(new byte[] { 1, 2, 3 }));
			// ResponseData is read back through its string constructor rather than through
			// ReadXMLString.
			ResponseData back = new ResponseData(data.WriteXMLString());
			Assert.Equal("alarm", back.Message);
			Assert.Equal("north", back.AdditionalProperties["zone"]);
			Assert.Equal(new byte[] { 1, 2, 3 }, ((SnapShot)back.SnapShots[0]).Frame);

			CameraProperties camera = new CameraProperties { ComponentName = "north", ViewCapacity = 20, RuleCapacity = 75, CameraViews = new[] { new ViewProperties { ID = Guid.NewGuid(), Name = "gate" } } };
			CameraProperties cameraBack = new CameraProperties();
			cameraBack.ReadXMLString(camera.WriteXMLString());
			Assert.Equal("north", cameraBack.ComponentName);
			// The tuple compares both capacities in a single assertion.
			Assert.Equal((20, 75), (cameraBack.ViewCapacity, cameraBack.RuleCapacity));
			Assert.Equal(camera.CameraViews[0], cameraBack.CameraViews[0]);
			// The read-back ComponentVersion is expected to equal the current version string,
			// although the test never sets it on the original.
			Assert.Equal(SystemInfrastructure.Util.Version.CurrentVersion.ToString(), cameraBack.ComponentVersion);

			CommServerCommandPacket packet = new CommServerCommandPacket { Command = "Ping", PacketData = "x" };
			CommServerCommandPacket packetBack = new CommServerCommandPacket();
			packetBack.ReadXMLString(packet.WriteXMLString());
			Assert.Equal("Ping", packetBack.Command);
			// ToString is expected to show the command as Command=Ping.
			Assert.Contains("Command=Ping", packetBack.ToString());
			// A truncated packet or payload reaches the caller as an error.
			Assert.Throws<InvalidOperationException>(() => packetBack.ReadXMLString("<CommServerCommandPacket><Command>Po"));
			Assert.Throws<InvalidOperationException>(() => new DataDistrubution().ReadXMLString("<DataDistrubution><Data>x"));
		}
	}
}
