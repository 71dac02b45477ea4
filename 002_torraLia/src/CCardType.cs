/*
 * A card type record that adds a deleted flag and a design string to what CEntity provides. Id and
 * Name are not declared here, so the two-argument constructor sets members inherited from CEntity.
 */
using evmeRo;

namespace torraLia
{
    public class CCardType : CEntity
    {

        #region Class Data Members
        bool aDeleted;                           //Ang file ay mamarkahang deleted
        private string aDesign;
        #endregion

        #region Class Methods

        public CCardType()
        {

        }

        /// <summary>
        /// Builds a card type from an existing id and name. Deleted and Design keep their default
        /// values until they are set.
        /// </summary>
        public CCardType(long pId, string pName)
        {
            this.Id = pId;
            Name = pName;

        }

        #endregion

        #region Properties
        public bool Deleted
        {
            set { aDeleted = value; }
            get { return aDeleted; }
        }

        public string Design
        {
            set { aDesign = value; }
            get { return aDesign; }
        }

        #endregion
    }
    
    
}
