/*
 * Computes a unit's base attribute values from its role table entry plus per-level growth, and
 * applies a ten-thousandths percentage to a value. CalcAttribute picks the role's base stat for
 * the requested attribute. For heroes, the five additional stats are multiplied by star level. It
 * then adds (level - 1) times the growth value of the matching plain attribute, scaled by
 * growByStarLevel in ten-thousandths. CalcFinalAttributeValue stands alone and scales a basic
 * value by a percent given in ten-thousandths.
 */
namespace GameCore
{
    class AttributeCalcFormula
    {
        public AttributeCalcFormula() {
 
        }

        /// <summary>
        /// Returns 0 when roleItem is null. Attribute types not handled by the switch get a base of
        /// 0, but they still receive growth from their own slot.
        /// </summary>
        public static int CalcAttribute(EAttribute type, int level, int growByStarLevel, RoleItem roleItem, AttributeGrowItem attrGrowItem, ushort wStarLevel)
        {
            if (roleItem == null)
            {
                return 0;
            }

            bool bIsHero = false;
            if (roleItem.nUnitType == EUnitType.EUT_HERO)
            {
                bIsHero = true;
            }

            int iResult = 0;
            // Growth defaults to the requested type's own slot. The additional stats instead read
            // the slot of their plain counterpart, so ATTR_ADDITIONAL_MAX_HP grows by the ATTR_HP
            // value.
            EAttribute growType = type;
            switch (type)
            {
                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    // For a hero with HP 100 at star level 3, this gives 300. For any other unit
                    // type, the star level is ignored and the result is 100.
                    iResult = roleItem.HP * (bIsHero ? wStarLevel : 1);
                    growType = EAttribute.ATTR_HP;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    iResult = roleItem.PhysicsAttack * (bIsHero ? wStarLevel : 1);
                    growType = EAttribute.ATTR_PHYSICS_ATTACK;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    iResult = roleItem.MagicalAttack * (bIsHero ? wStarLevel : 1);
                    growType = EAttribute.ATTR_MAGICAL_ATTACK;
                    break;

                case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    iResult = roleItem.PhysicsDefence * (bIsHero ? wStarLevel : 1);
                    growType = EAttribute.ATTR_PHYSICS_DEFENCE;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    iResult = roleItem.MagicalDefence * (bIsHero ? wStarLevel : 1);
                    growType = EAttribute.ATTR_MAGICAL_DEFENCE;
                    break;

                case EAttribute.ATTR_MORTAL_RATE:
                    iResult = roleItem.MortalRate;
                    break;

                case EAttribute.ATTR_MORTAL_RESIST_RATE:
                    iResult = roleItem.MortalResistRate;
                    break;

                case EAttribute.ATTR_MORTAL_AMPLIFY:
                    iResult = roleItem.MortalAmplify;
                    break;

                case EAttribute.ATTR_MORTAL_REDUCTION:
                    iResult = roleItem.MortalReduction;
                    break;

                case EAttribute.ATTR_DASH_RATE:
                    iResult = roleItem.DashRate;
                    break;

                case EAttribute.ATTR_DASH_REDUCTION:
                    iResult = roleItem.DashReduction;
                    break;

                case EAttribute.ATTR_DAMAGE_RESIST:
                    iResult = roleItem.DamageResist;
                    break;

                case EAttribute.ATTR_DAMAGE_STRIKE:
                    iResult = roleItem.DamageStrike;
                    break;

                case EAttribute.ATTR_DAMAGE_COEF:
                    iResult = roleItem.DamageCoef;
                    break;

                case EAttribute.ATTR_ROLL_COOL_DOWN:
                    iResult = roleItem.RollCoolDown;
                    break;   
             
                case EAttribute.ATTR_BE_HEALED:
                    iResult = roleItem.BeHealed;
                    break;

                case EAttribute.ATTR_TOLERANCE_REDUCTION_COEF:
                    iResult = roleItem.ToleranceReductionCoef;
                    break;
                default:
                    break;
            }
            // Worked example: base 300, level 5, growth 20 and growByStarLevel 5000 give 300 +
            // (int)(4 * 20 * 1.5) = 420. Only the growth part is truncated. Level 1 or a null
            // attrGrowItem adds nothing.
            return iResult + (int)((level - 1) * (attrGrowItem == null ? 0 : attrGrowItem.AttributeGrowValue[(int)growType]) * (1 + growByStarLevel / 10000.0));
        }
        
        /// 万分比属性计算后获取最后属性值计算
        public static int CalcFinalAttributeValue(int basicValue, int percentValue)
        {
            // The percent is in ten-thousandths, so 1000 with 2500 gives 1000 * 1.25 = 1250, and a
            // percent of -10000 gives 0. The sum is computed in float and the product is truncated
            // toward zero.
            return (int)( basicValue * (double)(1.0f + percentValue*1.0f/10000.0f) );
        }
     
        
    }
}
