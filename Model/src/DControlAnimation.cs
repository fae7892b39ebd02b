/*
 * Animation tied to a component through dControlId: a type code, delay and duration in whole
 * seconds, a play count, and the isSameSpeed and isSameOpacity flags.
 */
namespace Model
{
    public class DControlAnimation
    {
        public int id { get; set; }
        public int dControlId { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int delaySeconds { get; set; }
        public int durationSeconds { get; set; }
        public int playTimes { get; set; }
        public bool isSameSpeed { get; set; }
        public bool isSameOpacity { get; set; }
    }
}
