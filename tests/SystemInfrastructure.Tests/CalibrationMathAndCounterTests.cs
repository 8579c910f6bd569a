/*
 * Covers camera calibration data, stored as cameras holding views and views holding points and
 * three result matrices, together with its XML file and string round trips and its lookups by Guid
 * and name. Also covers the list events of the point collection, Matrix arithmetic with QR, RQ and
 * SVD decompositions, the performance counter registry, and the splitting of inbound text into
 * packets. The static Camera and View Guids link the data Collection builds to the lookups the
 * tests make.
 */
using System;
using System.ComponentModel;
using System.IO;
using AldeVex.Ptz;
using AldeVex.VEW;
using AldeVex.VEW.Client;
using SystemInfrastructure;
using Xunit;

namespace SystemInfrastructure.Tests
{
	public class CalibrationMathAndCounterTests
	{
		/// <summary>
		/// Generated once per run, so every call to Collection reuses the same ids that the
		/// assertions look up.
		/// </summary>
		static readonly Guid Camera = Guid.NewGuid(), View = Guid.NewGuid();

		/// <summary>
		/// North holds view "gate" with one point and three 1x3 results, plus view "yard" with
		/// neither; south has no views.
		/// </summary>
		static CameraCalibrationDataCollection Collection()
		{
			ViewCalibrationData view = new ViewCalibrationData(View, "gate", new CalibrationPointCollection());
			view.CalibrationData.Add(new CalibrationPoint(1, 2));
			view.SetCalibrationResults(new Matrix(1, 3, new double[] { 1, 2, 3 }), new Matrix(1, 3, new double[] { 4, 5, 6 }), new Matrix(1, 3, new double[] { 7, 8, 9 }));
			CameraCalibrationData camera = new CameraCalibrationData(Camera, "north");
			camera.Views.Add(view);
			camera.Views.Add(new ViewCalibrationData(Guid.NewGuid(), "yard"));
			CameraCalibrationDataCollection all = new CameraCalibrationDataCollection();
			all.Add(camera);
			all.Add(new CameraCalibrationData(Guid.NewGuid(), "south"));
			return all;
		}

		/// <summary>
		/// Compares element by element to 9 decimal places, over the expected matrix's dimensions
		/// only.
		/// </summary>
		static void AssertClose(Matrix expected, Matrix actual)
		{
			for (int i = 0; i < expected.Rows; i++)
				for (int j = 0; j < expected.Columns; j++)
					Assert.Equal(expected[i, j], actual[i, j], 9);
		}

		[Fact]
		public void CalibrationIsStoredInAFileAndInAString()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			try
			{
				Assert.True(Collection().Save(file, true));
				// Saving again with false to the file just written returns false.
				Assert.False(Collection().Save(file, false));
				CameraCalibrationDataCollection loaded = new CameraCalibrationDataCollection();
				Assert.True(loaded.Load(file));
				Assert.Equal(2, loaded.Count);
				// [2,1] is 8, the middle value of the third 1x3 result {7,8,9}, so the three
				// results come back as the rows of one matrix.
				Assert.Equal(8, loaded.GetCalibrationResults(Camera, View)[2, 1]);

				CameraCalibrationDataCollection fromString = new CameraCalibrationDataCollection();
				fromString.ReadXMLString(loaded.WriteXMLString());
				Assert.Single(fromString.GetCameraByName("north").Views.GetViewByGuid(View).CalibrationData);
			}
			finally
			{
				File.Delete(file);
			}
			// Loading a missing file returns false rather than throwing.
			Assert.False(new CameraCalibrationDataCollection().Load(file));
		}

		[Fact]
		public void CalibrationLookupsByGuidAndName()
		{
			CameraCalibrationDataCollection all = Collection();
			Assert.Equal("north", all.GetCameraByGuid(Camera).CameraName);
			Assert.Equal(Camera, all.GetCameraByName("north").ID);
			Assert.Null(all.GetCameraByName("east"));
			Assert.Equal("north", all.GetCameraName(Camera));
			Assert.Equal("north", all.GetCameraNameByViewGuid(View));
			Assert.Equal("gate", all.GetViewName(Camera, View));
			Assert.Equal("gate", all.GetViewNameByViewGuid(View));
			Assert.True(all.IsCameraViewCalibrated(Camera, View));
			Assert.False(all.IsCameraViewCalibrated(Camera, Guid.NewGuid()));
			Assert.Null(all.GetCalibrationResults(Guid.NewGuid(), View));
			// Adding a camera with an existing Guid leaves the count at 2.
			all.Add(new CameraCalibrationData(Camera, "north"));
			Assert.Equal(2, all.Count);
		}

		[Fact]
		public void AddNewRaisesOneItemAdded()
		{
			CalibrationPointCollection points = new CalibrationPointCollection();
			int added = 0;
			((IBindingList)points).ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemAdded) added++; };
			points.AddNew();
			points.Add(new CalibrationPoint(3, 4));
			// AddNew and Add each raise one ItemAdded, but only one point counts as active.
			Assert.Equal(2, added);
			Assert.Equal(1, points.CountActive());
		}

		[Fact]
		public void MatrixArithmeticAndDecompositions()
		{
			// Symmetric tridiagonal matrix: its determinant is 2(3·4−1·1) − 1(1·4−0) = 22 − 4 =
			// 18.
			Matrix a = new Matrix(3, 3, new double[] { 2, 1, 0, 1, 3, 1, 0, 1, 4 });
			Matrix identity = new Matrix(3, 3);
			identity.MakeIdentity();
			AssertClose(identity, a * a.Inverse());
			Assert.Equal(18, a.Determinant(), 9);
			AssertClose(a * 2, a + a);
			AssertClose(new Matrix(3, 3), a - a);
			Assert.Equal(3, new Matrix(2, 3).Transpose().Rows);

			Matrix q, r;
			Matrix.QR(a, out q, out r);
			AssertClose(a, q * r);
			// RQ3 returns r before q; r[1,0] being zero shows r has zeros below its diagonal.
			Matrix.RQ3(a, out r, out q);
			AssertClose(a, r * q);
			Assert.Equal(0, r[1, 0], 9);
		}

		[Fact]
		public void QrOfTwoByTwoReturnsTheReflection()
		{
			// The first column (3,4) has length 5, so q's first column is −(3,4)/5 = (−0.6,−0.8),
			// and q is the symmetric reflection shown.
			Matrix a = new Matrix(2, 2, new double[] { 3, 1, 4, 2 }), q, r;
			Matrix.QR(a, out q, out r);
			AssertClose(new Matrix(2, 2, new double[] { -0.6, -0.8, -0.8, 0.6 }), q);
			AssertClose(a, q * r);
		}

		[Fact]
		public void QrRefusesAZeroColumnAfterANonZeroOne()
		{
			// Column 0 is (1,0,0) and column 1 is all zeros, so QR throws at column 1 with this
			// exact message.
			Matrix a = new Matrix(3, 3, new double[] { 1, 0, 0, 0, 0, 0, 0, 0, 1 });
			Assert.Equal("QR: Singular matrix in matrixQRDecomp.", Assert.Throws<ArgumentException>(() => Matrix.QR(a, out _, out _)).Message);
		}

		[Fact]
		public void SvdOfNineColumnsRebuildsTheMatrixWithSortedValues()
		{
			double[] values = new double[12 * 9];
			for (int i = 0; i < values.Length; i++)
				values[i] = Math.Sin(i * 1.7) * 10 + (i % 9 == i / 9 ? 5 : 0);
			Matrix m = new Matrix(12, 9, values);
			Matrix u, d, v;
			// SVD returns 1 here; u·d·vᵀ rebuilds m, and d's diagonal values never increase down
			// the diagonal.
			Assert.Equal(1, Matrix.SVD(m, out u, out d, out v));
			AssertClose(m, u * d * v.Transpose());
			for (int i = 1; i < 9; i++)
				Assert.True(d[i - 1, i - 1] >= d[i, i]);
		}

		[Fact]
		public void CountersAreDefinedSetListedAndUndefined()
		{
			PerformanceCounters.ICounter rate = PerformanceCounters.GetCounter("Sensor frame rate");
			// Eleven counters are known by name; an unknown name throws ArgumentException.
			Assert.Equal(11, PerformanceCounters.GetAllCounters().Length);
			Assert.Throws<ArgumentException>(() => PerformanceCounters.GetCounter("nope"));

			PerformanceCounters.DefineCounters("Sensor frame rate", "Sensor latency");
			Assert.True(PerformanceCounters.IsCategoryDefined(rate.CategoryName));
			Assert.Equal(2, PerformanceCounters.GetDefinedCounters(rate.CategoryName).Length);
			rate.GetInstance("cam1").RawValue = 25000;
			// A RawValue set on instance cam1 reads back through the overload that names the local
			// machine.
			Assert.Equal(25000, rate.GetInstance("cam1", Environment.MachineName).RawValue);
			Assert.Equal(new[] { "cam1" }, rate.GetInstanceNames());

			PerformanceCounters.UndefineCategory(rate.CategoryName);
			Assert.False(rate.IsDefined());
			Assert.Empty(rate.GetInstanceNames());
			// After UndefineCategory the counter reports undefined, lists no instances, and
			// reading RawValue throws InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => rate.GetInstance("cam1").RawValue);
		}

		[Fact]
		public void InboundTextIsSplitIntoPacketsWithALeftover()
		{
			string leftover = "<a>1";
			// The leftover "<a>1" is put before the new text, which is split after each "</a>".
			// The space between packets is dropped, and the unterminated "<a>3" becomes the new
			// leftover.
			Assert.Equal(new object[] { "<a>1</a>", "<a>2</a>" }, CommUtils.SplitInboundPacketsIntoSeperatePackets("</a> <a>2</a><a>3", "</a>", ref leftover).ToArray());
			Assert.Equal("<a>3", leftover);
			// "<a>3" plus "</a>\0" gives one packet, and the trailing NUL leaves nothing behind.
			Assert.Single(CommUtils.SplitInboundPacketsIntoSeperatePackets("</a>\0", "</a>", ref leftover));
			Assert.Equal("", leftover);
			Assert.False(string.IsNullOrEmpty(CommUtils.GetIPaddress()));
		}
	}
}
