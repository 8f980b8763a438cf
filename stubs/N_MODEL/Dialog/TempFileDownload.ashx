<%@ WebHandler Language="C#" Class="BraraRia.N_MODEL.Dialog.TempFileDownload" %>
