/*
 * Booking point model whose coordinates fall back to the facility's, then the suburb's, when its
 * own are unset.
 */
using System.Runtime.Serialization;
using SLib.TDData.Core;
using JalneNia.CommonClasses;

namespace JalneNia.SoapAPI.LanneRia.Database.Model
{
    [DataContract]
    public class BookingPointModel : BookingPoint
    {
        public override string ToString()
        {
            return $"BookingPoint:[{base.Id}]";
        }

        public new double? Latitude
        {
            // For example, if the point's own value and the facility are null and the suburb has
            // -33.9, the getter returns -33.9. The setter writes only the point's own value.
            get { return base.Latitude ?? Facility?.Latitude ?? Suburb?.Latitude; }
            set => base.Latitude = value;
        }

        public new double? Longitude
        {
            get { return base.Longitude ?? Facility?.Longitude ?? Suburb?.Longitude; }
            set => base.Longitude = value;
        }
    }
}
