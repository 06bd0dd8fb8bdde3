/*
 * Holds the global clamping range for each attribute, shared by every unit through the static
 * Limits property, which the static constructor creates once. LimitWrapper keeps one Limit per
 * EAttribute slot. AttributeRule reads these ranges to clamp each proposed attribute value before
 * it is stored. Attributes without an entry fall back to an unbounded range, so lookups never
 * yield null.
 */
namespace core.unit
{
	public class AttributeProperty
	{
		public class Limit
		{
			public Limit(int  min, int max)
			{
				Max = max;
				Min = min;
			}

			public int Min
			{
				get;
				private set;
			}

			public int Max
			{
				get;
				private set;
			}
		}

		public class LimitWrapper
		{
			/// <summary>
			/// Sized to ATTR_END. Slots the constructor does not set stay null until the indexer
			/// setter assigns them.
			/// </summary>
			Limit[] limits = new Limit[(int)EAttribute.ATTR_END];
			public LimitWrapper()
			{
				limits[(int)EAttribute.ATTR_LEVEL] = new Limit(0, 999);
				limits[(int)EAttribute.ATTR_MAX_HP] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_ADDITIONAL_MAX_HP] = new Limit(0, 99999999);
				// Percent attributes are in ten-thousandths, so a floor of -10000 means -100%. The
				// multiplier 1 + p / 10000 then cannot drop below 0, so base * 0 = 0 at the floor.
				limits[(int)EAttribute.ATTR_MAX_HP_PERCENT] = new Limit(-10000, 999999);
				limits[(int)EAttribute.ATTR_HP] = new Limit(0, 99999999);

				limits[(int)EAttribute.ATTR_PHYSICS_ATTACK] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_PHYSICS_ATTACK_PERCENT] = new Limit(-10000, 999999);
				limits[(int)EAttribute.ATTR_MAGICAL_ATTACK] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] = new Limit(0, 99999999);
                limits[(int)EAttribute.ATTR_MAGICAL_ATTACK_PERCENT] = new Limit(-10000, 999999);

				// Defence ranges allow negative values, unlike the attack ranges above, which
				// start at 0.
				limits[(int)EAttribute.ATTR_PHYSICS_DEFENCE] = new Limit(-99999999, 99999999);
				limits[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] = new Limit(-99999999, 99999999);
				limits[(int)EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_MAGICAL_DEFENCE] = new Limit(-99999999, 99999999);
				limits[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT] = new Limit(-999999, 999999);

				limits[(int)EAttribute.ATTR_TOLERANCE] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_MAX_TOLERANCE] = new Limit(0, 99999999);
				limits[(int)EAttribute.ATTR_MORTAL_RATE] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_MORTAL_RESIST_RATE] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_MORTAL_AMPLIFY] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_MORTAL_REDUCTION] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_DASH_RATE] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_DASH_REDUCTION] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_DAMAGE_RESIST] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_DAMAGE_STRIKE] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_TEAM] = new Limit(0, 65536);
				limits[(int)EAttribute.ATTR_DAMAGE_COEF] = new Limit(-999999, 999999);
				// Move speed can never be clamped below 1000.
				limits[(int)EAttribute.ATTR_MOVE_SPEED] = new Limit(1000, 999999);
				limits[(int)EAttribute.ATTR_BE_HEALED] = new Limit(-999999, 999999);
				limits[(int)EAttribute.ATTR_EXP] = new Limit(0, 9999999);
				limits[(int)EAttribute.ATTR_MONEY] = new Limit(0, 9999999);
                limits[(int)EAttribute.ATTR_FRIENDSHIP_POINT] = new Limit(0, 9999999);
                limits[(int)EAttribute.ATTR_ROLL_COOL_DOWN] = new Limit(0, 65536);
                limits[(int)EAttribute.ATTR_ROLL_COUNT] = new Limit(0, 999999);
				limits[(int)EAttribute.ATTR_TOLERANCE_REDUCTION_COEF] = new Limit(0, 999999);
                limits[(int)EAttribute.ATTR_CONSUME_POWER_RATIO] = new Limit(0, 999999);
       
            }
      
			// Attributes given no limit above (SP, speeds, heal, acceleration...) are not clamped.
			static readonly Limit Unbounded = new Limit(int.MinValue, int.MaxValue);

			/// <summary>
			/// Limits is static, so assigning through this setter changes the range for every unit.
			/// Assigning null makes reads return Unbounded again.
			/// </summary>
			public Limit this[EAttribute index]
			{
				// An index outside 0 to ATTR_END - 1 throws IndexOutOfRangeException.
				get { return limits[(int)index] ?? Unbounded; }
				set { limits[(int)index] = value; }
			}
		}

		/// <summary>
		/// Runs once, before the first access to Limits.
		/// </summary>
		static AttributeProperty()
		{
			Limits = new LimitWrapper();
		}
        
		public static LimitWrapper Limits
		{
			get;
			private set;
		}
	}

}
