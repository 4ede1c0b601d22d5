using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace BrivaRix.Eyetracking.Data.Transformations
{
  /// <summary>
  /// SMI gaze correction vector, represents <c>Theta</c> or <c>Phi</c>.
  /// </summary>
  public struct SmiGazeCorrectionVector
  {
    public double X;
    public double Y;
    public double Z;

    public SmiGazeCorrectionVector(double x, double y, double z)
    {
      this.X = x;
      this.Y = y;
      this.Z = z;
    }

    public static readonly SmiGazeCorrectionVector Zero = new SmiGazeCorrectionVector(0, 0, 0);

  }

  /// <summary>
  /// Contains single gaze correction record.
  /// </summary>
  public class SmiGazeCorrectionRecord
  {
    public long ApplyAtFrame;
    public string EyeId;
    public string CalibrationType;
    public string Type;
    public SmiGazeCorrectionVector Theta;
    public SmiGazeCorrectionVector Phi;

    /// <summary>
    /// Theta fills the X row and Phi the Y row of an affine matrix; the last row is fixed at 0, 0,
    /// 1 so the transform has no projective part.
    /// </summary>
    public GazeTransformMatrix GetTransformMatrix()
    {
      return new GazeTransformMatrix()
      {
        Mxx = this.Theta.X,
        Myx = this.Theta.Y,
        MTx = this.Theta.Z,

        Mxy = this.Phi.X,
        Myy = this.Phi.Y,
        MTy = this.Phi.Z,

        Mxw = 0.0,
        Myw = 0.0,
        Mww = 1.0,
      };
    }
  }

  /// <summary>
  /// Contains all SMI-specific data for correction of gaze position.
  /// </summary>
  public class SmiGazeCorrectionData
  {
    /// <summary>
    /// Full gaze correction data.
    /// </summary>
    private SmiGazeCorrectionRecord[] gazeCorrectionData;

    /// <summary>
    /// Left eye gaze position correction matricies.
    /// </summary>
    public List<GazeTransformMatrix> LeftEyeGazePositionCorrectionMatricies;
    /// <summary>
    /// Right eye gaze position correction matricies.
    /// </summary>
    public List<GazeTransformMatrix> RightEyeGazePositionCorrectionMatricies;

    /// <summary>
    /// Creates an instance of <see cref="BrivaRix.Eyetracking.Data.Transformations.SmiGazeCorrectionData"/>.
    /// </summary>
    /// <param name="gazeCorrectionData">Parsed SMI file.</param>
    public SmiGazeCorrectionData(SmiGazeCorrectionRecord[] gazeCorrectionData)
    {
      this.gazeCorrectionData = gazeCorrectionData;
      this.LeftEyeGazePositionCorrectionMatricies = new List<GazeTransformMatrix>();
      this.RightEyeGazePositionCorrectionMatricies = new List<GazeTransformMatrix>();
      for (int i = 0; i < gazeCorrectionData.Length; i++)
      {
        SmiGazeCorrectionRecord record = gazeCorrectionData[i];
        // Records for any other eye id are ignored.
        switch (record.EyeId)
        {
        case "EYEID_LEFTEYE":
          this.LeftEyeGazePositionCorrectionMatricies.Add(record.GetTransformMatrix());
          break;
        case "EYEID_RIGHTEYE":
          this.RightEyeGazePositionCorrectionMatricies.Add(record.GetTransformMatrix());
          break;
        default:
          break;
        }
      }
    }

    /// <summary>
    /// Loads gaze correction from XML *.gc file and initializes proper object.
    /// </summary>
    /// <param name="filename">The gaze correction file.</param>
    /// <returns>An instance of the <see cref="SmiGazeCorrectionData"/>.</returns>
    /// <exception cref="System.Exception">Thrown when file has wrong format.</exception>
    public static SmiGazeCorrectionData Load(string filename)
    {
      XDocument xDocument = XDocument.Load(filename);
      if (xDocument.Root.Name != "GazeCorrectionChronicle")
      {
        throw new Exception("Wrong format of gaze correction file");
      }

      // The invariant culture is used so parsing does not depend on the machine's locale.
      IFormatProvider formatProvider =
        System.Globalization.CultureInfo.InvariantCulture;

      IEnumerable<XElement> gazeCorrectionDataNodes =
        xDocument.Root.Elements("GazeCorrectionData");

      List<SmiGazeCorrectionRecord> gazeCorrectionData = new List<SmiGazeCorrectionRecord>();
      foreach (XElement gazeCorrectionDataNode in gazeCorrectionDataNodes)
      {
        IEnumerable<XElement> parameterNodes = gazeCorrectionDataNode.Descendants("Parameter");
        // Duplicate parameter names make Dictionary.Add throw, so each name may appear only once
        // per record.
        Dictionary<string, double> parameters = new Dictionary<string, double>(parameterNodes.Count());
        foreach (XElement parameterNode in parameterNodes)
        {
          parameters.Add(
            parameterNode.Attribute("Name").Value,
            double.Parse(parameterNode.Attribute("Value").Value, formatProvider));
        }

        // Any missing attribute or theta or phi parameter makes loading throw. The whole file
        // fails on one bad record.
        SmiGazeCorrectionRecord correctionRecord = new SmiGazeCorrectionRecord()
        {
          ApplyAtFrame = long.Parse(gazeCorrectionDataNode.Attribute("ApplyAtFrame").Value, formatProvider),
          EyeId = gazeCorrectionDataNode.Attribute("EyeId").Value,
          CalibrationType = gazeCorrectionDataNode.Attribute("CalibrationType").Value,
          Type = gazeCorrectionDataNode.Attribute("Type").Value,
          Theta = new SmiGazeCorrectionVector(
            parameters["theta.x"],
            parameters["theta.y"],
            parameters["theta.z"]),
          Phi = new SmiGazeCorrectionVector(
            parameters["phi.x"],
            parameters["phi.y"],
            parameters["phi.z"]),
        };

        gazeCorrectionData.Add(correctionRecord);
      }

      return new SmiGazeCorrectionData(gazeCorrectionData.ToArray());
    }

    /// <summary>
    /// The chosen eye's last record applied at or before the frame recordIndex is returned, the
    /// first one before that; this throws if that eye has no records.
    /// </summary>
    private GazeTransformMatrix getGazeCorrectionMatrix(bool leftOrRightEye, int recordIndex)
    {
      int applied = Math.Max(0, this.gazeCorrectionData.Count(r => r.EyeId == (leftOrRightEye ? "EYEID_LEFTEYE" : "EYEID_RIGHTEYE") && r.ApplyAtFrame <= recordIndex) - 1);
      if (leftOrRightEye)
        return this.LeftEyeGazePositionCorrectionMatricies[applied];
      else
        return this.RightEyeGazePositionCorrectionMatricies[applied];
    }

    /// <summary>
    /// Gets the left eye gaze correction matrix.
    /// </summary>
    /// <param name="recordIndex">Index of the record.</param>
    /// <returns></returns>
    public GazeTransformMatrix GetLeftEyeGazeCorrectionsMatrix(int recordIndex)
    {
      return this.getGazeCorrectionMatrix(true, recordIndex);
    }

    /// <summary>
    /// Gets the right eye gaze correction matrix.
    /// </summary>
    /// <param name="recordIndex">Index of the record.</param>
    /// <returns></returns>
    public GazeTransformMatrix GetRightEyeGazeCorrectionsMatrix(int recordIndex)
    {
      return this.getGazeCorrectionMatrix(false, recordIndex);
    }
  }
}
