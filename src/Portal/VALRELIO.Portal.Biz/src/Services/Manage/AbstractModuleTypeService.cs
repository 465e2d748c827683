/*
 * Defines the abstract base for the module type service; it adds nothing to
 * BaseEntityService<long, ModuleType> except the METADATA_NAME entity name constant and a
 * constructor passing the given name to the base.
 */
using System;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.Biz.Query;

namespace VALRELIO.Portal.Services
{
	[VALRELIO.Runtime.Core.Loaders.Generated]
	[VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
	public abstract class AbstractModuleTypeService : BaseEntityService<long, VALRELIO.Portal.Entities.ModuleType>, IModuleTypeService
	{
		protected const string METADATA_NAME = "VALRELIO.Portal.ModuleType";

		protected AbstractModuleTypeService(string entityName) : base(entityName)
		{
		}
	}
}
