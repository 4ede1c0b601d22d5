using System;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Sample data line containing gaze data
	/// </summary>
	public class IdfDataSample : IdfRaw, IGazeDataSample
	{
        /// <summary>
        /// Data assigned to the sample
        /// </summary>
		public StringDouble[] Data
        {
            get; private set;
        }

		/// <summary>
        /// Constructor
        /// </summary>
        /// <param name="microseconds"></param>
        /// <param name="trial"></param>
        /// <param name="data"></param>
		public IdfDataSample(long microseconds, int trial, StringDouble[] data) : base(microseconds, trial)
        {
            this.Data = data;
        }

        /// <summary>
        /// Factory method: Parses string into IdfDataSample
        /// </summary>
        /// <param name="microseconds">Time in microseconds</param>
        /// <param name="trial"></param>
        /// <param name="rawDataLine"></param>
        /// <param name="formatProvider"></param>
        public static IdfDataSample ParseData(long microseconds, int trial, string rawDataLine, IFormatProvider formatProvider)
        {
            // Every field becomes a StringDouble, so text fields are kept too and the length of
            // Data follows the line.
            string[] split = rawDataLine.Split(GazeDataSettings.Separator);
            int count = split.Length;
            StringDouble[] data = new StringDouble[count];
            for (int i = 0; i < count; i++)
            {
                data[i] = new StringDouble(split[i], formatProvider);
            }

            return new IdfDataSample(microseconds, trial, data);
        }
        
        /// <summary>
        /// Returns a string representation in the format used in the SMI IDF format file
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            // The fields match what ParseData reads, so ParseData can read the output back.
            string ret = this.Microseconds.ToString(formatProvider) + "\tSMP\t" + this.Trial.ToString(formatProvider) + "\t";
            for (int i = 0; i < this.Data.Length; i++)
            {
                StringDouble d = this.Data[i];
                ret = ret + d.ToString(formatProvider);
                if (i < this.Data.Length - 1)
                {
                    ret = ret + "\t";
                }
            }
            return ret;
        }
        public override string ToString()
        {
            return ToString(GazeDataSettings.DefaultCultureInfo);
        }
        /// <summary>
        /// Clones all properties
        /// </summary>
        /// <returns></returns>
        public IGazeDataSample Clone()
        {
            // A shallow array copy; the StringDouble elements are shared unless StringDouble is a
            // value type.
            return new IdfDataSample(this.Microseconds, this.Trial, (StringDouble[])this.Data.Clone());
        }
    }
}
