// Builds a tripwire rule, saves and reloads it, then stores and reloads a PTZ calibration collection.
using System;
using System.Drawing;
using System.IO;
using AldeVex.Ptz;
using AldeVex.VEW.Client;
using SensorInfrastructure;
using SystemInfrastructure;

// All output goes to one fixed folder under the temp path, shared by every run;
// Directory.CreateDirectory does nothing when the folder already exists.
string dir = Path.Combine(Path.GetTempPath(), "SystemInfrastructureExample");
Directory.CreateDirectory(dir);

// A rule: cross the line left to right on weekdays from 08:00 to 18:00, and raise an alert.
var rule = new SensorRule
{
    Id = Guid.NewGuid(),
    Name = "Gate tripwire",
    Author = "example",
    Event = DefaultEventSpecifications.GetTripwireEventSpec(new PointF(10, 240), new PointF(630, 240), LineCrossDirection.LEFT_TO_RIGHT),
    Response = new ResponseDefinition { Name = "Alert the desk" },
    Schedule = new SystemInfrastructure.Util.Schedule(new TimeSpan(8, 0, 0), new TimeSpan(18, 0, 0),
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday),
};
rule.Response.AddResponseSpecification(new ResponseSpecificationAlert { Name = "desk", AlertMessage = "Someone crossed the gate line" });
string ruleFile = Path.Combine(dir, "rule.xml");
// File.WriteAllText replaces any earlier rule.xml, so the reload below reads this run's rule.
File.WriteAllText(ruleFile, rule.WriteXMLString());

var reloaded = new SensorRule();
reloaded.ReadXMLString(File.ReadAllText(ruleFile));
// The cast throws InvalidCastException if the reloaded event's action is not a
// CrossActionSpecification.
TripwireSpecification wire = ((CrossActionSpecification)reloaded.Event.Action).Tripwire;
Console.WriteLine("Rule read back from " + ruleFile);
Console.WriteLine("  name:      " + reloaded.Name);
Console.WriteLine("  tripwire:  " + wire.Line + ", " + wire.Direction);
Console.WriteLine("  response:  " + string.Join(", ", reloaded.Response.ResponseTypes));
Console.WriteLine("  schedule:  " + reloaded.Schedule);
Console.WriteLine("  same event as saved: " + reloaded.Event.Equals(rule.Event));
// The date passed is a Monday, and Schedule.Contains takes its StartTime < EndTime branch, so
// 09:30 passes as 09:30 >= 08:00 and 09:30 < 18:00.
Console.WriteLine("  active on Monday 09:30: " + reloaded.Schedule.Contains(new DateTime(2024, 1, 1, 9, 30, 0)));

// A calibration collection: one camera, one view with two points and its 3x3 results.
Guid cameraId = Guid.NewGuid(), viewId = Guid.NewGuid();
var points = new CalibrationPointCollection();
points.Add(new CalibrationPoint(100, 120) { Pan = 10, Tilt = -5, Zoom = 1, Active = true });
points.Add(new CalibrationPoint(500, 300) { Pan = 40, Tilt = -15, Zoom = 1, Active = true });
var view = new ViewCalibrationData(viewId, "Gate", points);
// Each Matrix is one row of three values, so the three together make the 3x3 result.
view.SetCalibrationResults(new Matrix(1, 3, new double[] { 0.05, 0, 5 }),
    new Matrix(1, 3, new double[] { 0, -0.05, 1 }), new Matrix(1, 3, new double[] { 0, 0, 1 }));
var camera = new CameraCalibrationData(cameraId, "North camera");
camera.Views.Add(view);
// The camera, holding its view, goes into a collection so that Save and Load work on the whole
// set.
var calibration = new CameraCalibrationDataCollection();
calibration.Add(camera);
string calibrationFile = Path.Combine(dir, "calibration.xml");
calibration.Save(calibrationFile, true);

// A fresh collection is filled only from the file, so each line below reports what survived the
// save.
var loaded = new CameraCalibrationDataCollection();
Console.WriteLine("Calibration read back from " + calibrationFile + ": " + loaded.Load(calibrationFile));
Console.WriteLine("  camera:     " + loaded.GetCameraName(cameraId));
Console.WriteLine("  view:       " + loaded.GetViewNameByViewGuid(viewId));
// Walks camera, then view, then its point list; the count read back corresponds to the two points
// added above.
Console.WriteLine("  points:     " + loaded.GetCameraByGuid(cameraId).Views.GetViewByGuid(viewId).CalibrationData.Count);
Console.WriteLine("  calibrated: " + loaded.IsCameraViewCalibrated(cameraId, viewId));
Console.WriteLine("  results:    " + loaded.GetCalibrationResults(cameraId, viewId));
