using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.Core.Globals.Constants;
using Engage.Core.Helpers;
using Engage.RecipientForms.Models;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Every lookup resolves a function registered per build mode; only Production falls back to
	/// the default data reader when nothing is registered.
	/// </summary>
	public static class RecipientFormUtilities
	{

		/// <summary>
		/// Gets inherited data for an entity based on the hierarchy of it's ancestors
		/// </summary>
		/// <param name="entityId">entity id</param>
		/// <returns>inherited data from the hierarchy</returns>
		public static async Task<EntityInheritableData> GetEntityInhertableData(Guid entityId)
		{
			// Resolves hierarchy data through the default business entity reader regardless of
			// build mode.
			return await BusinessEntityHierarchyHelper.GetInheritedDataFromHierarchy(entityId, DataReaders.GetDataReader<BusinessEntity>());
		}
		/// <summary>
		/// Gets the customization for a entity specifically and its ancestors (name and header logo) 
		/// </summary>
		/// <param name="entityId">id of the entity fetched from the api / database</param>
		/// <returns>the customization object containing the name and header logo / image url for the campaign hosted on an image store</returns>
		public static async Task<EntityCustomization> GetEntityCustomization(Guid entityId)
		{
			var entity = await GetBusinessEntity(entityId);
			if(entity == null)
			{
				// Throws rather than returning an empty customization, so callers get a failure
				// for an unknown id.
				throw new InvalidOperationException($"Unable to find entity {entityId}");
			}
			return await GetEntityCustomization(entity);
		}
		/// <summary>
		/// Gets the customization for a entity specifically and its ancestors (name and header logo) 
		/// </summary>
		/// <param name="entity">entity to generate Customize for</param>
		/// <returns>the customization object containing the name and header logo / image url for the campaign hosted on an image store</returns>
		public static async Task<EntityCustomization> GetEntityCustomization(BusinessEntity entity)
		{ 

			// Brand name and website come from the inherited hierarchy, while the privacy policy
			// link is read from this entity alone.
			var inheritedData = await GetEntityInhertableData(entity.Id);

			string headerUrl = General.ImageNotFoundURL;
			// An empty header logo id skips the lookup and keeps the not-found image.
			if (inheritedData.HeaderLogoId != default(Guid))
			{
				// Any failure resolving the logo, including an unregistered lookup or blob URL, is
				// swallowed so the customization still builds with the not-found image.
				try
				{
					headerUrl = await GetImageUrl(inheritedData.HeaderLogoId);
				}
				catch (Exception) { } //header image resolution has failed, leave defaulted

			}
			return new EntityCustomization()
			{
				BrandName = inheritedData.BrandName,
				WebsiteUrl = inheritedData.Website ?? string.Empty,
				HeaderLogoUrl = headerUrl,
				PrivacyPolicyUrl = entity.PrivacyPolicyUrl ?? string.Empty
			};
		}

		/// <summary>
		/// Gets a business entity (legacy as company) by the id
		/// </summary>
		/// <param name="id">id of the record to retrieve</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>the retrieved record or null if not exists</returns>

		public static async Task<BusinessEntity> GetBusinessEntity(Guid id, BuildMode buildMode = BuildMode.Production)
		{
			// A registered lookup for the build mode takes precedence over the default reader.
			var entityLookup = RecipientFormsRegistry.GetBusinessEntityLookup(buildMode);
			if (entityLookup == null)
			{
				//attempt use default if we can
				if (buildMode == BuildMode.Production)
				{
					var dataReader = DataReaders.GetDataReader<BusinessEntity>();
					if (dataReader != null)
					{
						// Fallback to the default reader applies only to Production; other build
						// modes without a registration throw.
						return await dataReader.GetAsync(id);
					}
				}

				throw new InvalidOperationException($"Nothing was registered to lookup business entities for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterBusinessEntitylLookup)}.");
			}

			return await entityLookup(id);
		}

		/// <summary>
		/// Gets a retriever for business entities by the id
		/// </summary>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>the retrieved record or null if not exists</returns>

		public static Func<Guid, Task<BusinessEntity?>> GetEntityRetriever(BuildMode buildMode = BuildMode.Production)
		{
			var entityLookup = RecipientFormsRegistry.GetBusinessEntityLookup(buildMode);
			if (entityLookup == null)
			{
				//attempt use default if we can
				if (buildMode == BuildMode.Production)
				{
					var dataReader = DataReaders.GetDataReader<BusinessEntity>();
					if (dataReader != null)
					{
						// Returns the reader's method group, so each call of the retriever goes
						// straight to the default reader.
						return dataReader.GetAsync;
					}
				}

				throw new InvalidOperationException($"Nothing was registered for business entity lookup for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterBusinessEntitylLookup)}.");
			}

			return entityLookup;
		}



		#region Video
		/// <summary>
		/// Gets a video by the respective matching id
		/// </summary>
		/// <param name="id">id of the record to retrieve</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>the retrieved record or null if not exists</returns>
		public static async Task<VideoLibraryRecord?> GetVideo(Guid id, BuildMode buildMode = BuildMode.Production)
		{
			var videoLookup = RecipientFormsRegistry.GetVideoLookup(buildMode);
			if (videoLookup == null)
			{
				//attempt use default if we can
				if (buildMode == BuildMode.Production)
				{
					var dataReader = DataReaders.GetDataReader<VideoLibraryRecord>();
					if (dataReader != null)
					{
						return await dataReader.GetAsync(id);
					}
				}

				throw new InvalidOperationException($"Nothing was registered to lookup video records for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterVideolLookup)}.");
			}

			return await videoLookup(id);
		}
		/// <summary>
		/// Gets videos by a matching internal id
		/// </summary>
		/// <param name="internalId">manual id of the record or group of records to fetch</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>a list of records that match the internal ID or an empty list if no records can be found</returns>

		public static async Task<List<VideoLibraryRecord>> GetVideosByInternalId(string internalId, BuildMode buildMode = BuildMode.Production)
		{

			var videoLookup = RecipientFormsRegistry.GetVideoLookupByInternalId(buildMode);
			if (videoLookup == null)
			{
				throw new InvalidOperationException($"Nothing was registered to lookup videos by internal Ids for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterVideoLookupByInternalId)}.");
			}

			// A null result from the registered lookup becomes an empty list, so callers never
			// receive null.
			return await videoLookup(internalId) ?? new List<VideoLibraryRecord>();
		}

		/// <summary>
		/// Gets a video by an internal id or tag naming, but for a specific localization for when multiple localized videos may exist under an internal id
		/// </summary>
		/// <param name="internalId">internal id</param>
		/// <param name="localizationCode">localization code for the video, ideally more then 1 video should be attached to the given internal id</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>the retrieved record or null if not exists</returns>
		public static async Task<VideoLibraryRecord?> GetVideoByInternalId(string internalId, LocalizationLanguageCode localizationCode, BuildMode buildMode = BuildMode.Production)
		{
			var videoLookup = RecipientFormsRegistry.GetVideoLookupByInternalIdAndLocalization(buildMode);
			if (videoLookup == null)
			{
				// use alternative internal id based lookup filtering internally using linq
				if (RecipientFormsRegistry.GetVideoLookupByInternalId(buildMode) == null)
				{
					// If neither localized nor plain internal id lookup is registered, throws;
					// with only the plain lookup, the set is fetched and filtered in memory.
					throw new InvalidOperationException($"Nothing was registered to lookup videos by internal Ids for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterVideoLookupByInternalIdAndLocalization)}.");
				}
				var videoSet = await GetVideosByInternalId(internalId, buildMode);
				// Picks from the fetched set with English United States as the backup language.
				return GetVideoByInternalId(internalId, videoSet, localizationCode);
			}
			return await videoLookup(internalId, localizationCode);
		}

		/// <summary>
		/// Gets a video record by the internal ID from a set of videos based on a specific localization code provided. Could return null if no records equal the internal id or none of the records match the localization code or the set is empty/malformed. If localization is provided then the first record is returned regardless of localization or is null/empty/malformed
		/// </summary>
		/// <param name="internalId">internal id to find, is case insensitive comparison</param>
		/// <param name="videoRecords">collection of video records, which can be empty/null in which the video record returned will be null</param>
		/// <param name="localizationCode">localization code to find, if a matching localization does not exist in relation to the internal id (or a tagged record/video), the first check is for a full fallback to english based video, followed by any matching video record matching the internal id</param>
		/// <param name="backupLocalizationCode">usually the default language of your forms, this is a secondary language to swap to if the requested localization code does not exist in the set of passed in video library records</param>
		/// <returns>null or the best possible matching record as a vidoelibrary record</returns>
		public static VideoLibraryRecord? GetVideoByInternalId(string internalId, List<VideoLibraryRecord>? videoRecords, LocalizationLanguageCode localizationCode, LocalizationLanguageCode backupLocalizationCode = LocalizationLanguageCode.EnglishUnitedStates)
		{

			// recordSet holds the internal-id matches; the searches below run over it alone.
			var recordSet = videoRecords?.Where(m => string.Equals(m.InternalId, internalId, StringComparison.OrdinalIgnoreCase)) ?? Enumerable.Empty<VideoLibraryRecord>();

			if (videoRecords != null)
			{
				// First preference is an exact match on the requested language.
				var videoRecord = recordSet.FirstOrDefault(c => c.LocalizationCode == localizationCode);
				if (videoRecord != null)
				{
					return videoRecord;
				}
				// fallback to attempting to get the backup language version (English United States by default) if the specific language was not found
				var fallback = recordSet.FirstOrDefault(c => c.LocalizationCode == backupLocalizationCode);
				if (fallback != null)
				{
					return fallback;
				}
				// if fallback failed (backup not found) and the requested or backup localization is English United States, we go in this branch
				if (localizationCode == LocalizationLanguageCode.EnglishUnitedStates || backupLocalizationCode == LocalizationLanguageCode.EnglishUnitedStates)
				{
					//if fallback is en us, and it doesnt exist, use a random backup. Can use this if you want to have a backup / failsafe on your form when a video doesnt exist
					if (recordSet.Any(c => c.LocalizationCode == LocalizationLanguageCode.English))
					{
						return recordSet.FirstOrDefault(c => c.LocalizationCode == LocalizationLanguageCode.English)!;
					}

					return recordSet.FirstOrDefault()!;
				}
				// fallback to first, can be null
				if (recordSet.Any(c => c.LocalizationCode == LocalizationLanguageCode.English))
				{
					return recordSet.FirstOrDefault(c => c.LocalizationCode == LocalizationLanguageCode.English)!;
				}
			}
			// Also reached when videoRecords is null.
			return null;
		}
		#endregion

		#region Image
		/// <summary>
		/// Gets an image by the respective matching id
		/// </summary>
		/// <param name="id">id of the record to retrieve</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns>the retrieved record or null if not exists</returns>
		public static async Task<ImageLibraryRecord?> GetImage(Guid id, BuildMode buildMode = BuildMode.Production)
		{
			var imageLookup = RecipientFormsRegistry.GetImageLookup(buildMode);
			if (imageLookup == null)
			{
				//attempt use default if we can
				if (buildMode == BuildMode.Production)
				{
					var dataReader = DataReaders.GetDataReader<ImageLibraryRecord>();
					if (dataReader != null)
					{
						return await dataReader.GetAsync(id);
					}
				}

				// Non-Production modes without a registered image lookup always throw here.
				throw new InvalidOperationException($"Nothing was registered to lookup image records for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterImageLookup)}.");
			}

			return await imageLookup(id);
		}
		#endregion

		public static string GetBlobStorageBaseUrl(BuildMode buildMode)
		{
			// An empty registration counts as unregistered and throws, so URL builders never join
			// onto an empty base.
			var blobUrl = RecipientFormsRegistry.GetBlobSorageBaseUrl(buildMode);
			if (string.IsNullOrEmpty(blobUrl))
			{
				throw new InvalidOperationException($"Nothing was registered for blob storage base URL for environment {buildMode}, Register using {nameof(RecipientFormsRegistry)}.{nameof(RecipientFormsRegistry.RegisterBlobStorageBaseUrl)}.");

			}
			return blobUrl;
		}
		/// <summary>
		/// Gets a url to an image for usage in components of a recipient form, such as a custom header logo, custom footer / background image etc. Defaults to an image not found url if no image lookup is registered for the respective build mode or if the image cannot be found by the id
		/// </summary>
		/// <param name="imageLibraryId">id of the image as fetched from dbo.ImageLibrary table</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns></returns>
		public static async Task<string> GetImageUrl(Guid imageLibraryId, BuildMode buildMode = BuildMode.Production)
		{
			// An id with no record yields the not-found image; an unregistered lookup or blob URL
			// still throws.
			return GetImageUrl(await GetImage(imageLibraryId, buildMode), buildMode);
		}

		/// <summary>
		/// Gets a url to an image for usage in components of a recipient form, such as a custom header logo, custom footer / background image etc.
		/// </summary>
		/// <param name="mediaItem">image record as fetched from dbo.ImageLibrary table</param>
		/// <param name="buildMode">environment the record should exist in</param>
		/// <returns></returns>
		public static string GetImageUrl(ImageLibraryRecord? mediaItem, BuildMode buildMode = BuildMode.Production)
		{
			if (mediaItem == null)
			{
				// A null record returns the not-found image before the blob URL is resolved, so
				// this path never throws for a missing base URL.
				return General.ImageNotFoundURL;

			}
			string blobBaseUrl = GetBlobStorageBaseUrl(buildMode);

			return ImageLibraryHelper.GetAbsoluteImageURL(mediaItem, blobBaseUrl);
		}

		/// <summary>
		/// Gets a URL to a .vtt file on blob storage for a given language / localization code provided, to attach for Closed captions when rendering an HTML 5 video. The video id must exist in the form of components in order to attach to a captioning .vtt file to it's respective local language spoken.
		/// </summary>
		/// <param name="videoLibraryId">the ID of the video as retrieved from the dbo.videolibrary database table - refers to the actual video file</param>
		/// <param name="localizationCode">localization code enum type - used for video captions</param>
		/// <param name="buildMode">which env the form should look in storage accounts for the .vtt file</param>
		/// <returns></returns>
		public static async Task<string> GetClosedCaptionsUrl(Guid videoLibraryId, LocalizationLanguageCode localizationCode, BuildMode buildMode = BuildMode.Production)
		{
			return GetClosedCaptionsUrl(await GetVideo(videoLibraryId, buildMode), localizationCode, buildMode);
		}
		/// <summary>
		/// Gets a URL to a .vtt file on blob storage for a given language / localization code provided, to attach for Closed captions when rendering an HTML 5 video. The video id must exist in the form of components in order to attach to a captioning .vtt file to it's respective local language spoken.
		/// </summary>
		/// <param name="videoRecord">the video record as retrieved from the dbo.videolibrary database table - refers to the actual video file</param>
		/// <param name="localizationCode">localization code enum type - used for video captions</param>
		/// <param name="buildMode">which env the form should look in storage accounts for the .vtt file</param>
		/// <returns></returns>
		public static string GetClosedCaptionsUrl(VideoLibraryRecord? videoRecord, LocalizationLanguageCode localizationCode, BuildMode buildMode = BuildMode.Production)
		{
			if (videoRecord == null)
			{
				// Missing videos yield an empty caption URL rather than an image placeholder, so a
				// caption track can be omitted.
				return string.Empty;

			}
			string blobBaseUrl = GetBlobStorageBaseUrl(buildMode);

			return VideoLibraryHelper.GetAbsoluteVttURL(videoRecord, blobBaseUrl, localizationCode);
		}

		/// <summary>
		/// Gets a video thumbnail URL from lookup on blob storage based on the id as retrieved from dbo.Videolibray table
		/// </summary>
		/// <param name="videoLibraryId">id of the video which corresponds to a video record, rows in the database as dbo.VideoLibrary and corresponds to a row in dbo.VideoLibraryVersion with download thumbnail</param>
		/// <param name="buildMode">environment the form should be pulling from</param>
		/// <returns>url to the thumbnail in blob storage in the respective environment, or a not found image if the input video record equals null</returns>

		public static async Task<string> GetVideoThumbnailUrl(Guid videoLibraryId, BuildMode buildMode = BuildMode.Production)
		{
			return GetThumbnailUrl(await GetVideo(videoLibraryId, buildMode), buildMode);
		}
		/// <summary>
		/// Gets a video thumbnail URL from lookup on blob storage based on a passed in video record (eg. a record: the actual row / DTO number passed in rather then just a reference id)
		/// </summary>
		/// <param name="videoRecord">record passed in as a video library record object, containing the buildMode as well</param>
		/// <param name="buildMode">environment the form should be pulling from</param>
		/// <returns>url to the thumbnail in blob storage in the respective environment, or a not found image if the input video record equals null</returns>
		public static string GetThumbnailUrl(VideoLibraryRecord? videoRecord, BuildMode buildMode = BuildMode.Production)
		{
			if (videoRecord == null)
			{
				// A null record returns the not-found image without resolving the blob base URL.
				return General.ImageNotFoundURL;

			}
			string blobBaseUrl = GetBlobStorageBaseUrl(buildMode);

			return VideoLibraryHelper.GetAbsoluteVideoThumbnailURL(videoRecord, blobBaseUrl);
		}
	}
}
