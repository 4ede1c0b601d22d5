using System;

namespace BrivaRix.Eyetracking.Data
{
  /// <summary>
  /// The names of some standard columns of the eyetracker data table.
  /// </summary>
  /// <remarks>
  /// The column names are different for different eye-trackers and thus they should be selected for particular eye-tracker.
  /// The selected eye tracker may have also different versions that can require a bit different column names.
  /// </remarks>
  public class GazeDataColumnNames : ICloneable
  {
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | 0.0)
    /// </summary>
    public string ColumnNameOfTimeTicks;
    /// <summary>
    /// (Column name in data source | the <c>string</c> value | "")
    /// </summary>
    public string ColumnNameOfRecordType;
    /// <summary>
    /// (Column name in data source | the <c>int</c> value | 0)
    /// </summary>
    public string ColumnNameOfTrialNumber;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfLeftEyeGazePositionXCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfLeftEyeGazePositionYCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfRightEyeGazePositionXCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfRightEyeGazePositionYCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfLeftEyePupilDiameterXCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfLeftEyePupilDiameterYCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfRightEyePupilDiameterXCoordinate;
    /// <summary>
    /// (Column name in data source | the <c>double</c> value | double.NaN)
    /// </summary>
    public string ColumnNameOfRightEyePupilDiameterYCoordinate;

    /// <summary>
    /// Creates default set of column names - for IDF files.
    /// </summary>
    public static GazeDataColumnNames IdfDefault
    {
      get
      {
        // Each access builds a new instance, so callers may change the returned names without
        // affecting later defaults.
        return new GazeDataColumnNames
        {
          ColumnNameOfTimeTicks = "Time",
          ColumnNameOfRecordType = "Type",
          ColumnNameOfTrialNumber = "Trial",

          ColumnNameOfLeftEyeGazePositionXCoordinate = "L POR X [px]",
          ColumnNameOfLeftEyeGazePositionYCoordinate = "L POR Y [px]",
          ColumnNameOfRightEyeGazePositionXCoordinate = "R POR X [px]",
          ColumnNameOfRightEyeGazePositionYCoordinate = "R POR Y [px]",

          ColumnNameOfLeftEyePupilDiameterXCoordinate = "L Dia X [px]",
          ColumnNameOfLeftEyePupilDiameterYCoordinate = "L Dia Y [px]",
          ColumnNameOfRightEyePupilDiameterXCoordinate = "R Dia X [px]",
          ColumnNameOfRightEyePupilDiameterYCoordinate = "R Dia Y [px]",
        };
      }
    }

    /// <summary>
    /// Clones current object.
    /// </summary>
    /// <returns>Clone of current object.</returns>
    public GazeDataColumnNames Clone()
    {
      // Strings are immutable, so copying the references is enough to make the clone independent
      // of later assignments to this object's fields.
      return new GazeDataColumnNames
      {
        ColumnNameOfTimeTicks = ColumnNameOfTimeTicks,
        ColumnNameOfRecordType = ColumnNameOfRecordType,
        ColumnNameOfTrialNumber = ColumnNameOfTrialNumber,

        ColumnNameOfLeftEyeGazePositionXCoordinate = ColumnNameOfLeftEyeGazePositionXCoordinate,
        ColumnNameOfLeftEyeGazePositionYCoordinate = ColumnNameOfLeftEyeGazePositionYCoordinate,
        ColumnNameOfRightEyeGazePositionXCoordinate = ColumnNameOfRightEyeGazePositionXCoordinate,
        ColumnNameOfRightEyeGazePositionYCoordinate = ColumnNameOfRightEyeGazePositionYCoordinate,

        ColumnNameOfLeftEyePupilDiameterXCoordinate = ColumnNameOfLeftEyePupilDiameterXCoordinate,
        ColumnNameOfLeftEyePupilDiameterYCoordinate = ColumnNameOfLeftEyePupilDiameterYCoordinate,
        ColumnNameOfRightEyePupilDiameterXCoordinate = ColumnNameOfRightEyePupilDiameterXCoordinate,
        ColumnNameOfRightEyePupilDiameterYCoordinate = ColumnNameOfRightEyePupilDiameterYCoordinate,
      };
    }

    /// <summary>
    /// Explicit interface implementation lets the public Clone return the typed object while
    /// ICloneable callers still get an object.
    /// </summary>
    object ICloneable.Clone()
    {
      return this.Clone();
    }
  }
}
