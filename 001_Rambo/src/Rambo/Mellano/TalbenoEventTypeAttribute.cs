/*
 * Tags an event class with its MellanoEventType. GetEventId reads that tag through reflection and
 * throws when the type is null or untagged. TrackEventRequest builds its DeltaDNA event name from
 * the tag.
 */
using System;

namespace Rambo.Mellano
{
  [AttributeUsageAttribute(AttributeTargets.Class)]
  public class TalbenoEventTypeAttribute : Attribute
  {
    private MellanoEventType _eventType;

    public TalbenoEventTypeAttribute(MellanoEventType eventType)
    {
      _eventType = eventType;
    }

    public MellanoEventType EventType
    {
      get { return _eventType; }
      set { _eventType = value; }
    }

    public static MellanoEventType GetEventId(Type value)
    {
      if (value == null) throw new Exception("Only mellano events supported");
      // inherit is false, so only an attribute declared on the exact type counts; an untagged
      // subclass of a tagged class throws.
      var attrArray = value.GetCustomAttributes(typeof(TalbenoEventTypeAttribute), false);
      if (attrArray.Length == 0) throw new Exception("Only mellano events supported");
      var attr = attrArray[0] as TalbenoEventTypeAttribute;
      if (attr == null) throw new Exception("Only mellano events supported");

      return attr.EventType;
    }
  }
}
