/*
 * Calls the item endpoints for the package, equipment and storage. Each method posts to one path
 * with ServiceHelper.TokenPost, usually sending the equipment id as a decimal string under "Id".
 * When the response is not null, it first passes MailCount to ApiMail.CheckMail. It then parses
 * Data into the method's DTO, or simply returns true. A null response gives null or false. None of
 * these methods changes Data, so callers must apply the returned DTOs to local state themselves.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiItem
    {
        /// <summary>
        /// Posts with a null body and returns the parsed package, or null on failure.
        /// </summary>
        public static async XTask<ClientPlayerPackage> GetPackageInfo()
        {
            string api = "/v1/item/getPackage";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientPlayerPackage pkg = JsonHelper.FromJson<ClientPlayerPackage>(rsp.Data.ToJson());
                return pkg;
            }

            return null;
        }

        /// <summary>
        /// The locked string is put into the body unchanged. True only means a response arrived,
        /// because its Data is not read.
        /// </summary>
        public static async XTask<bool> LockEquip(long eqiupId, string locked)
        {
            string api = "/v1/item/lockEquip";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = eqiupId.ToString();
            body["Locked"] = locked;
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Flags is sent as one decimal integer string; its meaning is not interpreted here.
        /// </summary>
        public static async XTask<ClientPkgEquipSale> AutoSell(int flags)
        {
            string api = "/v1/item/autoSellEquip";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Flags"] = flags.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientPkgEquipSale sale = JsonHelper.FromJson<ClientPkgEquipSale>(rsp.Data.ToJson());
                return sale;
            }

            return null;
        }

        /// <summary>
        /// Returns the hero equipment reported after loading, or null. Local equipment state is not
        /// changed here.
        /// </summary>
        public static async XTask<ClientHeroEquipment> EquipLoad(long equipId)
        {
            string api = "/v1/item/equipLoad";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroEquipment es = JsonHelper.FromJson<ClientHeroEquipment>(rsp.Data.ToJson());
                return es;
            }

            return null;
        }

        /// <summary>
        /// Mirrors EquipLoad on the unload path and returns the same DTO type.
        /// </summary>
        public static async XTask<ClientHeroEquipment> EquipUnload(long equipId)
        {
            string api = "/v1/item/equipUnload";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroEquipment es = JsonHelper.FromJson<ClientHeroEquipment>(rsp.Data.ToJson());
                return es;
            }

            return null;
        }

        /// <summary>
        /// Sends two ids: Id is the equipment acted on and UseId is sent alongside it under its own
        /// key.
        /// </summary>
        public static async XTask<ClientEquipmentGen> EquipGen(long equipId, long useId)
        {
            string api = "/v1/item/equipGenBns";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            body["UseId"] = useId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientEquipmentGen data = JsonHelper.FromJson<ClientEquipmentGen>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Sends only the equipment id and returns the parsed wash result, or null.
        /// </summary>
        public static async XTask<ClientEquipmentWash> EquipWash(long equipId)
        {
            string api = "/v1/item/equipWash";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientEquipmentWash data = JsonHelper.FromJson<ClientEquipmentWash>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Sends the equipment id together with the card id; the inlay result comes from the
        /// response.
        /// </summary>
        public static async XTask<ClientEquipmentInlay> EquipInlay(long equipId, int cardId)
        {
            string api = "/v1/item/equipInlayCard";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            body["CardId"] = cardId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientEquipmentInlay data = JsonHelper.FromJson<ClientEquipmentInlay>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Same two fields as EquipInlay, posted to the unlay path and parsed into the unlay DTO.
        /// </summary>
        public static async XTask<ClientEquipmentUnlay> EquipUnlay(long equipId, int cardId)
        {
            string api = "/v1/item/equipUnlayCard";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            body["CardId"] = cardId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientEquipmentUnlay data = JsonHelper.FromJson<ClientEquipmentUnlay>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Sells a single piece of equipment by id, unlike AutoSell, and returns a ClientEquipSale
        /// instead of a package sale.
        /// </summary>
        public static async XTask<ClientEquipSale> SellEquip(long equipId)
        {
            string api = "/v1/item/sellEquip";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientEquipSale sale = JsonHelper.FromJson<ClientEquipSale>(rsp.Data.ToJson());
                return sale;
            }

            return null;
        }

        /// <summary>
        /// Returns true when any response arrives; the response Data is ignored.
        /// </summary>
        public static async XTask<bool> EquipToStorage(long equipId)
        {
            string api = "/v1/item/equipToStore";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counterpart of EquipToStorage on the from-store path, with the same true or false rule.
        /// </summary>
        public static async XTask<bool> EquipFromStorage(long equipId)
        {
            string api = "/v1/item/equipFromStore";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Id"] = equipId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pattern as GetPackageInfo, but reads the storage DTO.
        /// </summary>
        public static async XTask<ClientPlayerStorage> GetStorageInfo()
        {
            string api = "/v1/item/getStorage";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientPlayerStorage pkg = JsonHelper.FromJson<ClientPlayerStorage>(rsp.Data.ToJson());
                return pkg;
            }

            return null;
        }
    }
}
