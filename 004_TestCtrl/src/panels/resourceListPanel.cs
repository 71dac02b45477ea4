/*
 * Ties the shared entity list panel to resources. The base constructor gets a translated title and
 * the "resources" and "item_id" names. Each override passes its listing, creating, loading, saving
 * or deleting call to a new DomainDataController.
 */
using System.Data;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>Keeps the resources (items lent to guests).</summary>
	public class resourceListPanel : entityListPanel
	{
		public resourceListPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_resources"), "resources", "item_id")
		{
			// nameTB comes from entityListPanel; its typing limit is set to
			// CTools.MAX_RESOURCE_LENGTH.
			nameTB.MaxLength = CTools.MAX_RESOURCE_LENGTH;
		}

		protected override DataSet list() { return new DomainDataController().getAllResourcesDataSet(); }
		protected override CEntity newEntity() { return new DomainDataController().newResource(); }
		protected override CEntity getEntity(long pId) { return new DomainDataController().getResource(pId); }
		/// <summary>
		/// save and delete cast to CResource, so an entity of another CEntity type throws
		/// InvalidCastException.
		/// </summary>
		protected override void save(CEntity pEntity) { new DomainDataController().saveResource((CResource)pEntity); }
		protected override void delete(CEntity pEntity) { new DomainDataController().deleteResource((CResource)pEntity); }
	}
}
